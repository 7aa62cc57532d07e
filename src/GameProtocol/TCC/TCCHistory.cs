/*
 * Holds one game-session history row, made of a session id, dice bytes and a creation-time string.
 * It converts the row to and from a flat byte array with BinaryWriter and BinaryReader.
 * Desserialize must read the fields in exactly the order Serialize writes them.
 */
using System;
using System.IO;
using Photon.SocketServer;
using GameProtocol;

namespace GameProtocol.TCC
{
    public class TCCHistory
    {
        public TCCHistory()
        {
        }

        public Int64 GameSession { get; set; }

        public byte[] Dices { get; set; }

        public string CreateTime { get; set; }

        public static byte RegisterType { get { return 53; } }

        public static byte[] Serialize(object data)
        {
            var self = (TCCHistory)data;
            using (var ms = new MemoryStream())
            {
                using (var bw = new BinaryWriter(ms))
                {
                    bw.Write(self.GameSession);
                    // The dice count is written first as a 4-byte Int32 so the reader knows how
                    // many bytes to take, and Dices must be non-null. For example, 3 dice take 8 +
                    // 4 + 3 = 15 bytes before the time string.
                    var lengthToken = self.Dices.Length;
                    bw.Write(lengthToken);
                    foreach (var item in self.Dices)
                    {
                        bw.Write(item);
                    }
                    // BinaryWriter writes a length prefix before the string, so CreateTime needs
                    // no separator but must not be null.
                    bw.Write(self.CreateTime);
                }
                return ms.ToArray();
            }
        }

        public static TCCHistory Desserialize(byte[] data)
        {
            var st = new TCCHistory();
            using (var ms = new MemoryStream(data))
            {
                using (var br = new BinaryReader(ms))
                {
                    st.GameSession = br.ReadInt64();
                    var lengthToken = br.ReadInt32();
                    st.Dices = new byte[lengthToken];
                    for (var idx = 0; idx < lengthToken; idx++)
                    {
                        st.Dices[idx] = br.ReadByte();
                    }
                    st.CreateTime = br.ReadString();
                }
            }
            return st;
        }
    }
}
