// Stand-in for the game's web service (a game server, not rebuilt): listens on 127.0.0.1 only, takes
// the SetBestScore post, prints the fields it got and answers. Other methods answer an error.
// Usage: dotnet run --project stubs/GameService [port]   (default 8091), then point the game at it:
//   GAME_SERVICE_URL=http://127.0.0.1:8091/Interface.aspx
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

public static class Program
{
    public static void Main(string[] args)
    {
        string port = args.Length > 0 ? args[0] : "8091";
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("game service listening on http://127.0.0.1:" + port + "/");
        while (true)
        {
            HttpListenerContext c = listener.GetContext();
            string body = new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd();
            string method = c.Request.QueryString["Method"];
            string answer;
            if (method == "SetBestScore" && c.Request.HttpMethod == "POST")
            {
                string fields = string.Join(" ", body.Split('&').Select(WebUtility.UrlDecode));
                Console.WriteLine("SetBestScore " + fields);
                answer = "{\"result\":\"OK\",\"method\":\"SetBestScore\"}";
            }
            else
            {
                c.Response.StatusCode = 404;
                answer = "{\"result\":\"ERROR\",\"message\":\"unknown method\"}";
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            c.Response.ContentType = "application/json";
            c.Response.OutputStream.Write(bytes, 0, bytes.Length);
            c.Response.Close();
        }
    }
}
