/*
 * Defines a chat entry of nickname and message with its own binary form: two length-prefixed
 * strings written and read in the same order.
 */
using System.IO;

namespace GameProtocol.MSG
{
    /// <summary>
    /// Data Business Id Table Notify Socket
    /// </summary>
    public class ChatDetail
    {
        public ChatDetail()
        {
        }

        /// <summary>
        /// Nickname nguoi chat
        /// </summary>
        public string Nickname { get; set; }

        /// <summary>
        /// Message chat
        /// </summary>
        public string Message { get; set; }
        #region Serialize

        public static byte RegisterType
        {
            get
            {
                return (byte)CustomTypeDefine.Chats;
            }
        }

        /// <summary>
        /// BinaryWriter prefixes each string with its length. For example, "an" then "hi"
        /// serializes to 1+2+1+2 = 6 bytes.
        /// </summary>
        public static byte[] Serialize(object data)
        {
            var obj = (ChatDetail)data;
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(obj.Nickname);
                writer.Write(obj.Message);
                byte[] m = stream.ToArray();
                return m;
            }
        }
        /// <summary>
        /// Nickname must be read before Message, matching the order in Serialize, or the two values
        /// come back swapped.
        /// </summary>
        public static ChatDetail Desserialize(byte[] data)
        {
            var p = new ChatDetail();
            using (var stream = new MemoryStream(data))
            using (var reader = new BinaryReader(stream))
            {
                p.Nickname = reader.ReadString();
                p.Message = reader.ReadString();
            }
            return p;
        }
        #endregion
    }
}
