/*
 * Internal Twitter contract: initialise with a consumer key and secret, log in or out, and read
 * the current session.
 */
using UnityEngine;

namespace TwitterKit.Internal
{
    interface ITwitter
    {
        void Init(string consumerKey, string consumerSecret);

        void LogIn();
        void LogOut();

        TwitterKit.Unity.TwitterSession Session();

        /// <summary>
        /// RequestEmail and Compose take an explicit TwitterSession, such as the one Session()
        /// returns.
        /// </summary>
        void RequestEmail(TwitterKit.Unity.TwitterSession session);
        void Compose(TwitterKit.Unity.TwitterSession session,
                     string imageUri,
                     string text,
                     string[] hashtags);
    }
}
