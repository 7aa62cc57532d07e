/*
 * Describes one player at a table: nickname, cash, avatar and user id. It round-trips through
 * bytes as a length-prefixed string, an Int64, a length-prefixed string and an Int64, read back in
 * the same order.
 */
using System;
using System.IO;
using Photon.SocketServer;
using GameProtocol;

namespace GameProtocol.TCC
{
    public class TCCPlayer
    {
        public TCCPlayer()
        {
        }

        public string Nickname { get; set; }

        public Int64 Cash { get; set; }

        public string Avatar { get; set; }

        public Int64 UserId { get; set; }

        public static byte RegisterType { get { return 89; } }

        public static byte[] Serialize(object data)
        {
            var self = (TCCPlayer)data;
            using (var ms = new MemoryStream())
            {
                using (var bw = new BinaryWriter(ms))
                {
                    // Nickname and Avatar must be non-null because BinaryWriter.Write(string)
                    // rejects null, and an empty string costs one prefix byte. For example,
                    // nickname "ab" and avatar "x" give 3 + 8 + 2 + 8 = 21 bytes.
                    bw.Write(self.Nickname);
                    bw.Write(self.Cash);
                    bw.Write(self.Avatar);
                    bw.Write(self.UserId);
                }
                return ms.ToArray();
            }
        }

        public static TCCPlayer Desserialize(byte[] data)
        {
            var st = new TCCPlayer();
            using (var ms = new MemoryStream(data))
            {
                using (var br = new BinaryReader(ms))
                {
                    st.Nickname = br.ReadString();
                    st.Cash = br.ReadInt64();
                    st.Avatar = br.ReadString();
                    st.UserId = br.ReadInt64();
                }
            }
            return st;
        }
    }
}
