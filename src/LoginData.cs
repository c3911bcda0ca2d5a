/*
 * Serializable login request body; OnLogin fills only userName and password.
 */
using System;

[Serializable]
public class LoginData
{
    public string userName;
    public string password;
    public string name;
}
