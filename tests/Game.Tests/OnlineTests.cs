/*
 * Runs one logged-in vs-AI race against a local HTTP listener that stands in for the score
 * service, and checks what the finish does online. The listener serves a single request on a
 * background task and returns its raw URL and decoded body, which the race thread compares with
 * the ranking's finish and fastest-lap times. The game's answer, the share text and the scores
 * link are then read from Play.Log. The environment variable and listener are reset in finally, so
 * later tests use the default service URL.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class OnlineTests
{
    [Fact]
    public async Task LoggedInTheFinishPostsTheScoreShareBragsAndScoresOpensTheTableWithTheUserId()
    {
        // Binding to port 0 makes the OS pick a free port, and stopping the TcpListener frees that
        // port for the HttpListener.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        HttpListener service = new HttpListener();
        service.Prefixes.Add("http://127.0.0.1:" + port + "/");
        service.Start();
        // GetContext blocks until the first request arrives, so this task serves exactly one
        // request and then ends. It returns "rawUrl decodedBody" and answers with the JSON the
        // game is expected to log.
        Task<string> post = Task.Run(() =>
        {
            HttpListenerContext c = service.GetContext();
            string got = c.Request.RawUrl + " " + WebUtility.UrlDecode(new StreamReader(c.Request.InputStream).ReadToEnd());
            byte[] answer = Encoding.UTF8.GetBytes("{\"result\":\"OK\"}");
            c.Response.OutputStream.Write(answer, 0, answer.Length);
            c.Response.Close();
            return got;
        });
        // Points the game's score post at the local listener for the length of this race.
        Environment.SetEnvironmentVariable("GAME_SERVICE_URL", "http://127.0.0.1:" + port + "/Interface.aspx");
        try
        {
            // The click made in the garage is expected to leave the user logged in, as the next
            // assertion checks.
            Play.StartRace(SelectionDataHolder.SelectedMode.vs_AI, inGarage: () => Play.Do("click 853 91"));
            Assert.True(FB.IsLoggedIn);
            Assert.True(Play.Until(() => GameManager.isCompletedRace, 60f));
            // If the post has not arrived within 5 s, WhenAny returns the delay task and
            // Assert.Same fails instead of the test hanging.
            Assert.Same(post, await Task.WhenAny(post, Task.Delay(5000)));
            RankingScript rank = Play.Get<RankingScript>("RankingManager");
            // Invariant-culture formatting keeps '.' as the decimal separator, so the comparison
            // holds under any current culture.
            Assert.Equal("/Interface.aspx?Method=SetBestScore level=0&mode=2&time=" + rank.finishTime.ToString(CultureInfo.InvariantCulture)
                + "&lap=" + rank.fastestLap.ToString(CultureInfo.InvariantCulture) + "&fid=" + FB.UserId, await post);
            // The answer is logged after the game handles the response, so frames are run for up
            // to about one second until it shows up.
            for (int i = 0; i < 100 && !Play.Log.Contains("PostScore answer: {\"result\":\"OK\"}"); i++) { Engine.Frame(); Thread.Sleep(10); }
            Assert.Contains("PostScore answer: {\"result\":\"OK\"}", Play.Log);

            Play.Wait(0.5f);
            Play.Click("popup");
            Play.Click("share");
            Assert.Contains(Play.Log, l => l.StartsWith("FB.Feed CHECK OUT MY DRIFT SCORE | My lap time is " + Extentions.FloatToReadableTime(rank.finishTime)));
            Play.Click(LangScript.Scores);
            Assert.Contains("OpenURL http://www.drift-scores.example/ScoreTableMobile.html?fid=" + FB.UserId + "&mid=0", Play.Log);
            Play.NoExceptions();
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_SERVICE_URL", null);
            service.Close();
        }
    }
}
