using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

namespace BrareVo.Utilities.Facebook
{
    /// <summary>
    /// Wraps the Facebook SDK for the login screen: sign-in with read permissions, the friends
    /// permission check, Graph API queries and the friend list. One instance serves the whole app.
    /// </summary>
    public class FacebookHelper
    {
        private static FacebookHelper instance;

        /// <summary>
        /// Permissions asked for at sign-in; user_friends is the one CheckFriendPermission looks for.
        /// </summary>
        private static readonly string[] READ_PERMISSIONS = { "public_profile", "email", "user_friends" };

        public static FacebookHelper Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FacebookHelper();
                }
                return instance;
            }
        }

        public bool IsLoggedIn
        {
            get { return FB.IsLoggedIn; }
        }

        /// <summary>
        /// Initializes the SDK when needed, then opens the sign-in; the callback gets the SDK's result.
        /// </summary>
        public void LoginFB(FacebookDelegate<ILoginResult> callback)
        {
            if (!FB.IsInitialized)
            {
                FB.Init(() =>
                {
                    FB.ActivateApp();
                    FB.LogInWithReadPermissions(READ_PERMISSIONS, callback);
                });
                return;
            }
            FB.LogInWithReadPermissions(READ_PERMISSIONS, callback);
        }

        /// <summary>
        /// Asks the Graph API for the granted permissions; the callback gets true when user_friends is
        /// granted, false when it is not or the query fails.
        /// </summary>
        public void CheckFriendPermission(Action<bool> callback)
        {
            FB.API("/me/permissions", HttpMethod.GET, (IGraphResult result) =>
            {
                bool granted = false;
                if (string.IsNullOrEmpty(result.Error) && result.ResultDictionary != null && result.ResultDictionary.ContainsKey("data"))
                {
                    List<object> data = result.ResultDictionary["data"] as List<object>;
                    if (data != null)
                    {
                        foreach (object item in data)
                        {
                            IDictionary<string, object> permission = item as IDictionary<string, object>;
                            if (permission != null && "user_friends".Equals(permission["permission"]) && "granted".Equals(permission["status"]))
                            {
                                granted = true;
                            }
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(result.Error))
                {
                    Debug.LogError("CheckFriendPermission ERROR: " + result.Error);
                }
                if (callback != null)
                {
                    callback(granted);
                }
            });
        }

        public void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            FB.API(query, method, callback);
        }

        /// <summary>
        /// Loads the friends of the signed-in user who also use the app; the callback gets false and
        /// null when the query fails.
        /// </summary>
        public void LoadFBFriends(Action<bool, List<FacebookFriend>> callback)
        {
            FB.API("/me/friends?fields=id,name", HttpMethod.GET, (IGraphResult result) =>
            {
                if (!string.IsNullOrEmpty(result.Error) || result.ResultDictionary == null)
                {
                    Debug.LogError("LoadFBFriends ERROR: " + result.Error);
                    if (callback != null)
                    {
                        callback(false, null);
                    }
                    return;
                }
                List<FacebookFriend> friends = new List<FacebookFriend>();
                object data;
                if (result.ResultDictionary.TryGetValue("data", out data) && data is List<object>)
                {
                    foreach (object item in (List<object>)data)
                    {
                        IDictionary<string, object> friend = item as IDictionary<string, object>;
                        object name;
                        if (friend != null && friend.TryGetValue("name", out name))
                        {
                            friends.Add(new FacebookFriend { FacebookName = (string)name });
                        }
                    }
                }
                if (callback != null)
                {
                    callback(true, friends);
                }
            });
        }
    }
}
