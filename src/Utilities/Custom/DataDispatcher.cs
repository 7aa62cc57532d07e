using System.Collections.Generic;

namespace Utilities.Custom
{
    /// <summary>
    /// Key/value store for data handed from one scene to the next: SetExtras(key) opens (or
    /// clears) the group under key, PutExtra adds to that group, GetExtra reads a value back.
    /// </summary>
    public class DataDispatcher
    {
        private static DataDispatcher instance;

        private readonly Dictionary<string, Dictionary<string, object>> extras = new Dictionary<string, Dictionary<string, object>>();
        private Dictionary<string, object> current;

        public static DataDispatcher Instance()
        {
            if (instance == null)
            {
                instance = new DataDispatcher();
            }
            return instance;
        }

        /// <summary>
        /// Starts a fresh group under key; the following PutExtra calls fill it.
        /// </summary>
        public DataDispatcher SetExtras(string key)
        {
            current = new Dictionary<string, object>();
            extras[key] = current;
            return this;
        }

        public DataDispatcher PutExtra(string key, object value)
        {
            if (current == null)
            {
                SetExtras(string.Empty);
            }
            current[key] = value;
            return this;
        }

        public object GetExtra(string key, string subKey)
        {
            return GetExtra(key, subKey, null);
        }

        /// <summary>
        /// Returns defaultValue when the group or the value is missing.
        /// </summary>
        public object GetExtra(string key, string subKey, object defaultValue)
        {
            Dictionary<string, object> group;
            object value;
            if (key != null && subKey != null && extras.TryGetValue(key, out group) && group.TryGetValue(subKey, out value))
            {
                return value;
            }
            return defaultValue;
        }
    }
}
