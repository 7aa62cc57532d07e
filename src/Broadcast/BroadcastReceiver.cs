using System.Collections.Generic;

namespace Broadcast
{
    /// <summary>
    /// Process-wide hub: a message sent on a code reaches every messenger added to that code, in
    /// the order they were added. Messengers added or removed while a message is delivered take
    /// effect from the next message.
    /// </summary>
    public class BroadcastReceiver
    {
        private static BroadcastReceiver instance;

        private readonly Dictionary<MessageCode, List<Messenger>> messengers = new Dictionary<MessageCode, List<Messenger>>();

        public static BroadcastReceiver Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new BroadcastReceiver();
                }
                return instance;
            }
        }

        /// <summary>
        /// Adding the same messenger twice to one code keeps a single entry.
        /// </summary>
        public void AddMessenger(MessageCode code, Messenger messenger)
        {
            if (messenger == null)
                return;
            List<Messenger> list;
            if (!messengers.TryGetValue(code, out list))
            {
                list = new List<Messenger>();
                messengers[code] = list;
            }
            if (!list.Contains(messenger))
                list.Add(messenger);
        }

        public void RemoveMessenger(MessageCode code, Messenger messenger)
        {
            List<Messenger> list;
            if (messengers.TryGetValue(code, out list))
                list.Remove(messenger);
        }

        public void BroadcastMessage(MessageCode code, MessageType type, object msg = null)
        {
            List<Messenger> list;
            if (!messengers.TryGetValue(code, out list) || list.Count == 0)
                return;
            foreach (Messenger messenger in list.ToArray())
            {
                // A Unity object that was destroyed compares equal to null; skip it.
                if (messenger is UnityEngine.Object && (UnityEngine.Object)messenger == null)
                    continue;
                messenger.HandleMessage(code, type, msg);
            }
        }
    }
}
