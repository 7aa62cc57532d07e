// Stand-in for the Facebook SDK for Unity (Facebook.Unity.FB, AccessToken, results): not the real SDK; signs in only the user named by FB_STANDIN_USER_ID / FB_STANDIN_USER_NAME.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
        bool Cancelled { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult { AccessToken AccessToken { get; } }
    public interface IGraphResult : IResult { }
    public interface IAccessTokenRefreshResult : IResult { AccessToken AccessToken { get; } }
    public interface IAppLinkResult : IResult { string Url { get; } }

    public class AccessToken
    {
        public AccessToken(string tokenString, string userId, IEnumerable<string> permissions)
        {
            TokenString = tokenString;
            UserId = userId;
            Permissions = permissions;
        }

        /// <summary>The token of the signed-in user, or null.</summary>
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; private set; }
        public string UserId { get; private set; }
        public IEnumerable<string> Permissions { get; private set; }
    }

    public static class Constants
    {
        public static bool IsMobile
        {
            get
            {
                UnityEngine.RuntimePlatform p = UnityEngine.Application.platform;
                return p == UnityEngine.RuntimePlatform.Android || p == UnityEngine.RuntimePlatform.IPhonePlayer;
            }
        }
    }

    /// <summary>One result type for every call; RawResult is the JSON the SDK would hand over.</summary>
    internal sealed class Result : ILoginResult, IGraphResult, IAccessTokenRefreshResult, IAppLinkResult
    {
        internal Result(string rawResult, string error, bool cancelled, AccessToken token)
        {
            RawResult = rawResult;
            Error = error;
            Cancelled = cancelled;
            AccessToken = token;
            ResultDictionary = ToPlain(JToken.Parse(rawResult)) as IDictionary<string, object>;
        }

        public string Error { get; private set; }
        public string RawResult { get; private set; }
        public bool Cancelled { get; private set; }
        public IDictionary<string, object> ResultDictionary { get; private set; }
        public AccessToken AccessToken { get; private set; }
        public string Url { get { return string.Empty; } }

        /// <summary>JSON as the SDK gives it: Dictionary&lt;string, object&gt;, List&lt;object&gt; and plain values.</summary>
        static object ToPlain(JToken t)
        {
            JObject o = t as JObject;
            if (o != null)
            {
                Dictionary<string, object> d = new Dictionary<string, object>();
                foreach (JProperty p in o.Properties()) d[p.Name] = ToPlain(p.Value);
                return d;
            }
            JArray a = t as JArray;
            if (a != null)
            {
                List<object> l = new List<object>();
                foreach (JToken i in a) l.Add(ToPlain(i));
                return l;
            }
            return ((JValue)t).Value;
        }
    }

    /// <summary>
    /// Sign-in is a service not rebuilt here: only the user that FB_STANDIN_USER_ID and FB_STANDIN_USER_NAME
    /// name can sign in (every login is reported cancelled otherwise). The Graph API answers "me" (id, name),
    /// "me/permissions" (the granted permissions) and "me/friends" (none) for that user. Callbacks run at once.
    /// </summary>
    public static class FB
    {
        const string NoTokenError = "An active access token must be used to query information about the current user.";

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            // No app id is needed and onHideUnity is never called. The real SDK calls onHideUnity
            // when a Facebook dialog hides or shows the game.
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        /// <summary>
        /// This does nothing here. The real call logs an app activation event to Facebook.
        /// </summary>
        public static void ActivateApp() { }

        /// <summary>
        /// Every requested permission is granted, whereas the real login dialog lets the user
        /// decline some of them.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            string id = Environment.GetEnvironmentVariable("FB_STANDIN_USER_ID");
            string name = Environment.GetEnvironmentVariable("FB_STANDIN_USER_NAME");
            Result r;
            if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(name))
                r = new Result("{\"cancelled\":true}", null, true, null);
            else
            {
                List<string> granted = new List<string>(permissions ?? new string[] { "public_profile" });
                AccessToken token = new AccessToken("standin-" + id, id, granted);
                AccessToken.CurrentAccessToken = token;
                r = new Result(new JObject(new JProperty("user_id", id), new JProperty("access_token", token.TokenString),
                    new JProperty("permissions", string.Join(",", granted))).ToString(Formatting.None), null, false, token);
            }
            if (callback != null) callback(r);
        }

        public static void LogOut() { AccessToken.CurrentAccessToken = null; }

        /// <summary>
        /// formData is ignored here, while the real SDK sends it as the request's form fields.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            Result r = Graph(query, method);
            if (callback != null) callback(r);
        }

        static Result Graph(string query, HttpMethod method)
        {
            AccessToken token = AccessToken.CurrentAccessToken;
            if (token == null) return GraphError(NoTokenError, 2500);
            string path = query.Split('?')[0].Trim('/');
            string name = Environment.GetEnvironmentVariable("FB_STANDIN_USER_NAME") ?? string.Empty;
            JObject answer;
            if (path == "me" && method == HttpMethod.GET)
                answer = new JObject(new JProperty("id", token.UserId), new JProperty("name", name));
            else if (path == "me/permissions" && method == HttpMethod.GET)
            {
                JArray data = new JArray();
                foreach (string p in token.Permissions) data.Add(new JObject(new JProperty("permission", p), new JProperty("status", "granted")));
                answer = new JObject(new JProperty("data", data));
            }
            else if (path == "me/permissions" && method == HttpMethod.DELETE)
            {
                AccessToken.CurrentAccessToken = null;
                answer = new JObject(new JProperty("success", true));
            }
            else if (path == "me/friends" && method == HttpMethod.GET)
                answer = new JObject(new JProperty("data", new JArray()), new JProperty("summary", new JObject(new JProperty("total_count", 0))));
            else
                return GraphError("Unsupported " + method.ToString().ToLowerInvariant() + " request.", 100);
            return new Result(answer.ToString(Formatting.None), null, false, null);
        }

        static Result GraphError(string message, int code)
        {
            JObject e = new JObject(new JProperty("error", new JObject(new JProperty("message", message), new JProperty("type", "OAuthException"), new JProperty("code", code))));
            return new Result(e.ToString(Formatting.None), message, false, null);
        }

        /// <summary>
        /// Always reports that no app link was followed. The real SDK gives the link the app was
        /// opened with.
        /// </summary>
        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
        {
            if (callback != null) callback(new Result("{\"did_complete\":false}", null, false, null));
        }

        public static class Mobile
        {
            /// <summary>
            /// Returns the current token unchanged and asks no server. The real call fetches a new
            /// token with a new expiry.
            /// </summary>
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback = null)
            {
                AccessToken token = AccessToken.CurrentAccessToken;
                Result r = token == null ? new Result("{}", "No current access token", false, null)
                    : new Result(new JObject(new JProperty("access_token", token.TokenString)).ToString(Formatting.None), null, false, token);
                if (callback != null) callback(r);
            }

            public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback = null)
            {
                if (callback != null) callback(new Result("{\"did_complete\":false}", null, false, null));
            }
        }
    }
}
