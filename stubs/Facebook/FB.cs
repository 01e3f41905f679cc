// Stand-in for the Facebook SDK for Unity (a sign-in service, not rebuilt): Login signs in the local
// user of this machine, API answers "/me" with that user's id and first name as JSON, and Feed only
// logs the post. The game is logged out until Login is called.
using System;
using UnityEngine;

namespace Facebook
{
    public enum HttpMethod { GET, POST, DELETE }
}

public delegate void InitDelegate();
public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
    public FBResult(string text, string error) { Text = text; Error = error; }
    public string Text { get; private set; }
    public string Error { get; private set; }
}

public static class FB
{
    static bool loggedIn;

    public static bool IsLoggedIn { get { return loggedIn; } }
    public static string UserId { get { return loggedIn ? Environment.UserName : ""; } }

    public static void Init(InitDelegate onInitComplete)
    {
        Debug.Log("FB.Init");
        onInitComplete();
    }

    public static void Login(string scope, FacebookDelegate callback)
    {
        loggedIn = true;
        Debug.Log("FB.Login " + scope + ": " + UserId);
        callback(new FBResult("{\"user_id\":\"" + UserId + "\",\"access_token\":\"local\"}", null));
    }

    public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback)
    {
        Debug.Log("FB.API " + method + " " + query);
        if (!loggedIn || !query.StartsWith("/me"))
        {
            callback(new FBResult("", loggedIn ? "unknown query" : "not logged in"));
            return;
        }
        string name = Environment.UserName;
        string first = name.Length > 0 ? char.ToUpperInvariant(name[0]) + name.Substring(1) : name;
        callback(new FBResult("{\"id\":\"" + UserId + "\",\"first_name\":\"" + first + "\"}", null));
    }

    public static void Feed(string link = "", string linkName = "", string linkCaption = "", string picture = "")
    {
        Debug.Log("FB.Feed " + linkName + " | " + linkCaption + " | " + link + " | " + picture);
    }
}
