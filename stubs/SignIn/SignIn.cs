// Stand-in for the platform's sign-in (the account log-in that gives the user's OAuth token): it asks the game
// server stand-in's POST /token for a token of the user settings.json names.
using System;
using System.Text;
using System.Threading.Tasks;
using BestHTTP;
using clojure.lang;

namespace StandIns
{
    public static class SignIn
    {
        public static string User => Settings.User;

        /// <summary>The token, or an exception saying why the server gave none.</summary>
        public static Task<string> TokenAsync()
        {
            var token = new TaskCompletionSource<string>();
            var request = new HTTPRequest(new Uri("https://game.example/token"), HTTPMethods.Post)
            {
                RawData = Encoding.UTF8.GetBytes(RT.printString(RT.mapUniqueKeys(Keyword.intern(null, "username"), User))),
                Callback = (req, resp) =>
                {
                    if (req.State == HTTPRequestStates.Finished && resp.StatusCode == 200)
                        token.SetResult((string)RT.get(RT.var("clojure.edn", "read-string").invoke(Encoding.UTF8.GetString(resp.Data)), Keyword.intern(null, "oauth")));
                    else
                        token.SetException(new InvalidOperationException($"sign-in as {User}: {req.State} {resp?.StatusCode} {req.Exception?.Message}"));
                },
            };
            request.AddHeader("Content-Type", "application/edn");
            request.AddHeader("Accept", "application/edn");
            request.Send();
            return token.Task;
        }
    }
}
