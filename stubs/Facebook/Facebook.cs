// Stand-in for the Facebook SDK (Facebook.Unity). The signed-in user is a stand-in whose name and
// gender come from the settings FB_USER_NAME and FB_USER_GENDER (environment variables); with no
// name set, a login is cancelled. Shares and app requests are printed and succeed.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult { }
    public interface IGraphResult : IResult { }
    public interface IShareResult : IResult { }
    public interface IAppRequestResult : IResult { }

    class Result : ILoginResult, IGraphResult, IShareResult, IAppRequestResult
    {
        public string Error { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
        public string RawResult { get; set; }
        public bool Cancelled { get; set; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; private set; }
        public string TokenString { get; private set; }
        public string UserId { get; private set; }

        internal static void SignIn(string userId, string token) => CurrentAccessToken = new AccessToken { UserId = userId, TokenString = token };
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            Console.WriteLine("Facebook: initialized");
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() => Console.WriteLine("Facebook: app activated");

        /// <summary>
        /// Logs in at once from FB_USER_NAME with no dialog, and cancels when that variable is
        /// unset. The real SDK shows Facebook's login dialog.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            string name = Environment.GetEnvironmentVariable("FB_USER_NAME");
            if (string.IsNullOrEmpty(name))
            {
                Console.WriteLine("Facebook: login cancelled (no FB_USER_NAME set)");
                callback?.Invoke(new Result { Cancelled = true, RawResult = "{\"cancelled\":true}" });
                return;
            }
            AccessToken.SignIn("stand-in-user", "stand-in-token");
            Console.WriteLine("Facebook: " + name + " logged in with " + string.Join(", ", permissions ?? new string[0]));
            callback?.Invoke(new Result { RawResult = "{\"user_id\":\"stand-in-user\"}" });
        }

        /// <summary>Answers "/me?fields=a,b" with those fields first, then the id.</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            // Builds its answer locally with no Graph API request, unlike the SDK's FB.API, which
            // queries Facebook. "/me?fields=name,gender" gives name, gender and id; an unknown
            // field is dropped.
            if (!IsLoggedIn)
            {
                callback?.Invoke(new Result { Error = "not logged in" });
                return;
            }
            var user = new Dictionary<string, object>
            {
                ["name"] = Environment.GetEnvironmentVariable("FB_USER_NAME"),
                ["gender"] = Environment.GetEnvironmentVariable("FB_USER_GENDER") ?? string.Empty,
                ["id"] = AccessToken.CurrentAccessToken.UserId,
            };
            var answer = new Dictionary<string, object>();
            int q = query.IndexOf("fields=", StringComparison.Ordinal);
            if (q >= 0)
                foreach (string field in query.Substring(q + 7).Split(','))
                    if (user.ContainsKey(field))
                        answer[field] = user[field];
            answer["id"] = user["id"];
            callback?.Invoke(new Result { ResultDictionary = answer, RawResult = string.Join(", ", answer) });
        }

        /// <summary>
        /// Only prints and reports success, where the SDK opens Facebook's share dialog.
        /// </summary>
        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Console.WriteLine("Facebook: shared " + contentURL + " \"" + contentTitle + "\" \"" + contentDescription + "\"");
            callback?.Invoke(new Result { RawResult = "{\"posted\":true}" });
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            Console.WriteLine("Facebook: app request \"" + message + "\" sent");
            callback?.Invoke(new Result { RawResult = "{\"request\":\"stand-in-request\",\"message\":\"" + message + "\"}" });
        }
    }
}
