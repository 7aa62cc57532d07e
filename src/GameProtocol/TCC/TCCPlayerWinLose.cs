/*
 * Carries one player's result line for TCC3_Push: user id, current cash, avatar and the win/lose
 * amount. These are serialized as Int64, Int64, a length-prefixed string and Int64, and read back
 * in that order.
 */
using System;
using System.IO;
using Photon.SocketServer;
using GameProtocol;

namespace GameProtocol.TCC
{
    public class TCCPlayerWinLose
    {
        public TCCPlayerWinLose()
        {
        }

        public Int64 UserId { get; set; }

        /// <summary>
        /// Số dư hiện tại của người chơi
        /// </summary>
        /// <value></value>
        public Int64 CurrentCash { get; set; }

        public string Avatar { get; set; }

        /// <summary>
        /// Số tiền thắng thua
        /// </summary>
        /// <value></value>
        public Int64 WinLoseCash { get; set; }

        public static byte RegisterType { get { return 50; } }

        public static byte[] Serialize(object data)
        {
            var self = (TCCPlayerWinLose)data;
            using (var ms = new MemoryStream())
            {
                using (var bw = new BinaryWriter(ms))
                {
                    bw.Write(self.UserId);
                    bw.Write(self.CurrentCash);
                    bw.Write(self.Avatar);
                    // WinLoseCash is written as a signed Int64, so a negative amount round-trips
                    // unchanged. With a one-character avatar, the record is 8 + 8 + 2 + 8 = 26
                    // bytes.
                    bw.Write(self.WinLoseCash);
                }
                return ms.ToArray();
            }
        }

        public static TCCPlayerWinLose Desserialize(byte[] data)
        {
            var st = new TCCPlayerWinLose();
            using (var ms = new MemoryStream(data))
            {
                using (var br = new BinaryReader(ms))
                {
                    st.UserId = br.ReadInt64();
                    st.CurrentCash = br.ReadInt64();
                    // Avatar sits between fixed-width fields, so its length prefix must be read
                    // correctly for WinLoseCash to land on the right bytes.
                    st.Avatar = br.ReadString();
                    st.WinLoseCash = br.ReadInt64();
                }
            }
            return st;
        }
    }
}
