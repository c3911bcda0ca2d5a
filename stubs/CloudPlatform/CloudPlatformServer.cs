// Stand-in for the training platform's server: login, starting an experiment record and uploading a step's
// score, on 127.0.0.1 at a given port. Its users come from users.json; its records live as long as it runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class CloudPlatformServer : IDisposable
{
    public class User
    {
        public string id;
        public string userName;
        public string password;
        public string realName;
    }

    private readonly HttpListener listener = new HttpListener();
    private readonly List<User> users;
    private readonly Dictionary<string, string> records = new Dictionary<string, string>();
    private int nextRecord;

    // Each uploaded step: its query parameters, recordid first.
    public List<Dictionary<string, string>> Steps { get; } = new List<Dictionary<string, string>>();

    public Action<string> Print = Console.WriteLine;

    public CloudPlatformServer(int port, string usersFile = null)
    {
        users = JsonConvert.DeserializeObject<List<User>>(File.ReadAllText(usersFile ?? Path.Combine(AppContext.BaseDirectory, "users.json")));
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public IReadOnlyDictionary<string, string> Records
    {
        get
        {
            lock (records) return new Dictionary<string, string>(records);
        }
    }

    private void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            string answer;
            try
            {
                answer = Answer(context.Request);
            }
            catch (Exception e)
            {
                answer = "error: " + e.Message;
            }
            var body = Encoding.UTF8.GetBytes(answer);
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    private string Answer(HttpListenerRequest request)
    {
        var query = (request.Url.Query.TrimStart('?')).Split('&', StringSplitOptions.RemoveEmptyEntries)
            .Select(p => p.Split('=', 2)).ToDictionary(p => Uri.UnescapeDataString(p[0]), p => p.Length > 1 ? Uri.UnescapeDataString(p[1].Replace('+', ' ')) : "");
        lock (records)
        {
            switch (request.Url.AbsolutePath)
            {
                case "/platform-server/app/sys/login":
                    return Login(new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd());
                case "/platform-server/server/start.do":
                    query.TryGetValue("userAutoid", out var userId);
                    if (users.All(u => u.id != userId)) return "error: unknown user " + userId;
                    var recordId = (++nextRecord).ToString("D6");
                    records[recordId] = userId;
                    return recordId;
                case "/platform-server/onlineexp/expStep.do":
                    query.TryGetValue("recordid", out var record);
                    if (record == null || !records.ContainsKey(record)) return "error: unknown record " + record;
                    Steps.Add(query);
                    Print("step " + string.Join(" ", query.Select(p => p.Key + "=" + p.Value)));
                    return "success";
                default:
                    return "error: no such path " + request.Url.AbsolutePath;
            }
        }
    }

    private string Login(string body)
    {
        var login = JObject.Parse(body);
        var user = users.FirstOrDefault(u => u.userName == (string)login["userName"] && u.password == (string)login["password"]);
        if (user == null)
        {
            return JsonConvert.SerializeObject(new { success = "false", message = "账号或密码错误", code = 401 });
        }
        return JsonConvert.SerializeObject(new
        {
            success = "true",
            message = "登录成功",
            code = 200,
            result = new { userInfo = new { user.id, user.userName, user.realName }, token = Guid.NewGuid().ToString("N") }
        });
    }

    public void Dispose()
    {
        listener.Close();
    }
}
