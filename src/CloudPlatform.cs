/*
 * Talks to a remote training platform over HTTP POST, using UnityWebRequest awaited through
 * UniTask. OnLogin sends a LoginData JSON body to the login endpoint and keeps the parsed reply in
 * the static resultData. StartExperiment then reads the user id from that reply and calls the
 * start endpoint, passing the parameters in the query string. It stores the returned text as the
 * record id. ExpStep sends step data to the step endpoint the same way. OnLogin must finish first,
 * because starting an experiment depends on the stored login result.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using VallezaFramework;
using HotFix;
using UnityEngine;
using UnityEngine.Networking;

public class CloudPlatform
{
    public static string loginUrl = "https://api.training-platform.example/platform-server/app/sys/login";
    public static string experimentUrl = "https://api.training-platform.example/platform-server/server/start.do";
    public static string expStepUrl = "https://api.training-platform.example/platform-server/onlineexp/expStep.do";

    /// <summary>
    /// 发送请求
    /// </summary>
    /// <param name="requestJsonData">Json请求的数据</param>
    public static async UniTask<string> SendRequest(string requestJsonData)
    {
        // The JSON is sent as a UTF-8 raw body, and the target is always loginUrl whatever the
        // JSON holds. Once the request completes, the response body comes back as plain text.
        var request = new UnityWebRequest();
        request.SetRequestHeader("Content-Type", "application/json;charset=utf-8");
        request.uploadHandler = new UploadHandlerRaw(System.Text.Encoding.UTF8.GetBytes(requestJsonData));
        request.method = "POST";
        request.url = loginUrl;
        request.downloadHandler = new DownloadHandlerBuffer();
        // Awaiting the request operation through UniTask suspends until the response arrives,
        // after which the buffer handler holds the whole body.
        await request.SendWebRequest();
        return request.downloadHandler.text;
    }

    /// <summary>
    /// Shared login result. OnLogin sets it and StartExperiment reads it, so it stays null until a
    /// login has completed.
    /// </summary>
    public static ResultData resultData;

    public static async UniTask<ResultData> OnLogin(string userName, string password)
    {
        // The credentials are wrapped in LoginData, leaving its name field unset, and serialized
        // with JsonUtil. The reply text is parsed into ResultData and cached in resultData before
        // being returned.
        resultData = JsonUtil.FromJson<ResultData>(await SendRequest(JsonUtil.ToJson(new LoginData
        {
            userName = userName,
            password = password
        })));
        return resultData;
    }

    /// <summary>
    /// 开始实验
    /// </summary>
    public static async UniTask StartExperiment()
    {
        // Needs resultData.result.userInfo from an earlier OnLogin. If login was never called, or
        // its reply had no result or user info, this dereference throws. The item id passed is the
        // fixed string "1646".
        string recordId =await StartExperiment("1646", resultData.result.userInfo.id);

        // The whole response body text is taken as the record id and kept in
        // RuntimeDataFrameComponent.
        RuntimeDataFrameComponent.Instance.recordId = recordId;
    }

    /// <summary>
    /// 发送请求
    /// </summary>
    /// <param name="requestData">请求数据</param>
    public static async UniTask<string> SendRequest(string url, Dictionary<string, string> requestData)
    {
        var request = new UnityWebRequest();
        request.SetRequestHeader("Content-Type", "application/json;charset=utf-8");
        request.method = "POST";
        // Parameters travel in the query string appended to url rather than in a body, since no
        // upload handler is set. Only the base url is logged.
        request.url = url + DictionaryToString(requestData);
        Debug.Log(url);
        request.downloadHandler = new DownloadHandlerBuffer();
        await request.SendWebRequest();
        return request.downloadHandler.text;
    }

    /// <summary>
    /// 开始实验
    /// </summary>
    public static async UniTask<string> StartExperiment(string itemID, string userId)
    {
        // subID and key are constants. userId comes from the login reply, and every value is
        // escaped when the query string is built.
        var requestData = new Dictionary<string, string>
        {
            { "itemID", itemID },
            { "subID", "0" },
            { "userAutoid", userId },
            { "key", "YOUR_PLATFORM_KEY" },
        };
        return await SendRequest(experimentUrl, requestData);
    }

    /// <summary>
    /// 步骤
    /// </summary>
    /// <param name="stepScore">步骤得分</param>
    /// <param name="totalScore">总的得分</param>
    public static async UniTask<string> ExpStep(string recordId, string stepNum, string stepScore, string stepDesc, string totalScore)
    {
        // mode and type are fixed to "3" and "study". Each value, including the free text in
        // stepdesc, is percent-escaped by DictionaryToString, so spaces or ampersands stay inside
        // one parameter.
        var requestData = new Dictionary<string, string>
        {
            { "recordid", recordId },
            { "stepnum", stepNum },
            { "stepscore", stepScore },
            { "stepdesc", stepDesc },
            { "totalScore", totalScore },
            { "mode", "3" },
            { "type", "study" },
        };
        return await SendRequest(expStepUrl, requestData);
    }

    /// <summary>
    /// 字典转字符串
    /// </summary>
    private static string DictionaryToString(Dictionary<string, string> parameter)
    {
        // Builds "?k1=v1&k2=v2" in the dictionary's enumeration order, escaping values but not
        // keys. For example, recordid=7 and stepdesc="a b" give "?recordid=7&stepdesc=a%20b". An
        // empty dictionary yields an empty string, so the url is sent unchanged.
        string param = string.Empty;
        foreach (KeyValuePair<string, string> kv in parameter)
        {
            // An empty accumulator marks the first pair, which gets "?" instead of "&".
            if (param == string.Empty)
            {
                param += "?";
            }
            else
            {
                param += "&";
            }
            param += kv.Key + "=" + System.Uri.EscapeDataString(kv.Value);
        }
        return System.Text.RegularExpressions.Regex.Unescape(param);
    }
}
