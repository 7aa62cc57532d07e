// Stand-in for Twitter Kit for Unity (TwitterKit.Unity): not the real kit; signs in only the user named by TWITTER_STANDIN_USER_ID / TWITTER_STANDIN_USER_NAME.
using System;

namespace TwitterKit.Unity
{
    public class AuthToken
    {
        public string token;
        public string secret;
    }

    public class TwitterSession
    {
        public long id;
        public string userName;
        public AuthToken authToken;
    }

    public class ApiError
    {
        public int code;
        public string message;
    }

    /// <summary>Sign-in is a service not rebuilt here: the environment names the one user who may sign in; otherwise every login is cancelled.</summary>
    public class Twitter
    {
        static TwitterSession session;

        public static TwitterSession Session { get { return session; } }

        public static void Init() { }

        public static void LogIn(Action<TwitterSession> successCallback, Action<ApiError> failureCallback)
        {
            long id;
            string name = Environment.GetEnvironmentVariable("TWITTER_STANDIN_USER_NAME");
            if (string.IsNullOrEmpty(name) || !long.TryParse(Environment.GetEnvironmentVariable("TWITTER_STANDIN_USER_ID"), out id))
            {
                if (failureCallback != null) failureCallback(new ApiError { code = 1, message = "Login cancelled" });
                return;
            }
            session = new TwitterSession { id = id, userName = name, authToken = new AuthToken { token = "standin-" + id, secret = "standin" } };
            if (successCallback != null) successCallback(session);
        }

        /// <summary>The stand-in holds no e-mail address, so this always fails.</summary>
        public static void RequestEmail(TwitterSession session, Action<string> successCallback, Action<ApiError> failureCallback)
        {
            if (failureCallback != null) failureCallback(new ApiError { code = 2, message = "Email is not available" });
        }
    }
}
