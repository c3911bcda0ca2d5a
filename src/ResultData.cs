/*
 * Serializable shape of the login reply. It holds status fields and a nested result with a token
 * and a UserInfo, whose id StartExperiment sends as the user identifier.
 */
using System;

[Serializable]
public class ResultData
{
    public string success;
    public string message;
    public int code;

    public Result result;

    [Serializable]
    public class Result
    {
        public UserInfo userInfo;
        public string token;
    }
}

[Serializable]
public class UserInfo
{
    public string id;
    public string userName;
    public string password;
    public string realName;
    public string avatar;
    public string birthday;
    public string sex;
    public string email;
    public string phone;
    public string departName;
    public string workNo;
}
