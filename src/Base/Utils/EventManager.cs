/*
 * Holds one shared bus, created on first use, that maps each topic name to a list of listeners.
 * SubscribeTopic creates a topic's list the first time the topic is used, and RaiseEventInTopic
 * walks a copy of that list. Listeners take no arguments, so a topic only signals that something
 * happened.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace Base.Utils
{
    /// <summary>
    /// Topic event bus: listeners subscribe to a topic name and RaiseEventInTopic calls them in
    /// the order they subscribed. Listeners added or removed while a topic is raised take effect
    /// from the next raise.
    /// </summary>
    public class EventManager
    {
        public const string CLOSE_FEATURE_POPUP = "CLOSE_FEATURE_POPUP";
        public const string SCREEN_SHORT = "SCREEN_SHORT";

        public const string NETWORK_EVENT_LOGIN_SSS_SUCCESS = "NETWORK_EVENT_LOGIN_SSS_SUCCESS";
        public const string NETWORK_EVENT_GAMESTATE = "NETWORK_EVENT_GAMESTATE";
        public const string NETWORK_EVENT_GAMEBASICINFO = "NETWORK_EVENT_GAMEBASICINFO";
        public const string NETWORK_EVENT_PLAYERENTER = "NETWORK_EVENT_PLAYERENTER";
        public const string NETWORK_EVENT_CHANGE_MONEY = "NETWORK_EVENT_CHANGE_MONEY";
        public const string NETWORK_EVENT_CASHINFO = "NETWORK_EVENT_CASHINFO";
        public const string NETWORK_EVENT_GAMEBET = "NETWORK_EVENT_GAMEBET";
        public const string NETWORK_EVENT_LAST_RESULT = "NETWORK_EVENT_LAST_RESULT";
        public const string NETWORK_EVENT_PLAYER_CHAT = "NETWORK_EVENT_PLAYER_CHAT";
        public const string NETWORK_EVENT_PLAYER_SIT = "NETWORK_EVENT_PLAYER_SIT";
        public const string NETWORK_EVENT_PLAYER_STATE = "NETWORK_EVENT_PLAYER_STATE";
        public const string NETWORK_EVENT_UPDATETHENUMIAP = "NETWORK_EVENT_UPDATETHENUMIAP";

        private static EventManager instance;

        private readonly Dictionary<string, List<UnityAction>> topics = new Dictionary<string, List<UnityAction>>();

        public static EventManager Instance
        {
            get
            {
                if (instance == null)
                {
                    // Once created, the instance is never replaced, so subscriptions last until
                    // they are removed.
                    instance = new EventManager();
                }
                return instance;
            }
        }

        public void SubscribeTopic(string topic, UnityAction listener)
        {
            // A null topic or listener is dropped without error; a null topic could not be a
            // Dictionary key anyway.
            if (topic == null || listener == null)
                return;
            List<UnityAction> list;
            if (!topics.TryGetValue(topic, out list))
            {
                list = new List<UnityAction>();
                topics[topic] = list;
            }
            // Duplicates are kept: subscribing the same delegate twice makes it run twice per
            // raise, and each UnSubscribeTopic call removes only one copy.
            list.Add(listener);
        }

        /// <summary>
        /// Removes one subscription of an equal delegate (same method on the same target).
        /// </summary>
        public void UnSubscribeTopic(string topic, UnityAction listener)
        {
            List<UnityAction> list;
            // An unknown topic does nothing, and a list emptied by removals stays in the map.
            if (topic != null && topics.TryGetValue(topic, out list))
                list.Remove(listener);
        }

        public void RaiseEventInTopic(string topic)
        {
            List<UnityAction> list;
            if (topic == null || !topics.TryGetValue(topic, out list))
                return;
            // ToArray copies the list first, so a listener that subscribes or unsubscribes during
            // the loop changes the live list and not the one being iterated, and the loop does not
            // throw.
            foreach (UnityAction listener in list.ToArray())
            {
                // A listener whose Unity object was destroyed is skipped.
                UnityEngine.Object owner = listener.Target as UnityEngine.Object;
                // ReferenceEquals separates a Unity object from a plain C# target or a static
                // method (Target null); Unity's overloaded == then reports a destroyed object as
                // null.
                if (!ReferenceEquals(owner, null) && owner == null)
                    continue;
                // An exception thrown by a listener ends the loop, so later listeners of the topic
                // are not called for this raise.
                listener();
            }
        }
    }
}
