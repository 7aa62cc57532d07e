/*
 * Defines MessageParameter, a base with a Language field defaulting to "vn" that can clone itself,
 * and a Json.NET converter that writes a MessageBase subclass as a JSON object of its DataMember
 * properties.
 */
using Newtonsoft.Json;
using System.Reflection;
using System.Linq;
using Newtonsoft.Json.Serialization;
using System;
using Utilities;

namespace GameProtocol.Protocol
{
    public abstract class MessageParameter
    {
        public string Language = "vn";

        protected MessageParameter()
        {
        }

        /// <summary>
        /// MemberwiseClone copies fields one level deep, so reference fields such as arrays are
        /// shared by the copy and the original.
        /// </summary>
        public MessageParameter ShallowCopy()
        {
            return (MessageParameter) base.MemberwiseClone();
        }
    }

    internal class MesssageJsonSerializer : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var message = (MessageBase) value;
            // Keys are property names, not DataMember codes; properties without the attribute,
            // such as ResponseBase.TransErrorMsg, are left out.
            var dictionary = message.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p => p.GetCustomAttributes(typeof (Photon.SocketServer.Rpc.DataMember), false).Length > 0)
                .ToDictionary(p => p.Name, p => p.GetValue(message, null));
            serializer.Serialize(writer, dictionary);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
            JsonSerializer serializer)
        {
            // Reading is unsupported, so any deserialization through this converter throws.
            throw new Exception("not use Serialize for MesssageBase");
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType.IsSubclassOf(typeof (MessageBase));
        }
    }
}
