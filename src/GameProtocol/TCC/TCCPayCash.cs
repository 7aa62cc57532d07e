/*
 * Packs a single pay record into a fixed 28-byte block. The record holds the user id, WinLoseCash,
 * the xWinCash int field and WinCash, written as three 8-byte Int64 values around one 4-byte
 * Int32. TCCSlotPayCash embeds these blocks.
 */
using System;
using System.IO;
using Photon.SocketServer;
using GameProtocol;

namespace GameProtocol.TCC
{
    public class TCCPayCash
    {
        public TCCPayCash()
        {
        }

        public Int64 UserId { get; set; }

        public Int64 WinLoseCash { get; set; }

        /// <summary>
        /// xWinCash is a plain public field that starts at 1 for new objects. Desserialize
        /// overwrites it with the value from the stream, so the default only matters for instances
        /// built in code.
        /// </summary>
        public int xWinCash = 1;

        public Int64 WinCash { get; set; }

        public static byte RegisterType { get { return 49; } }

        public static byte[] Serialize(object data)
        {
            var self = (TCCPayCash)data;
            using (var ms = new MemoryStream())
            {
                using (var bw = new BinaryWriter(ms))
                {
                    bw.Write(self.UserId);
                    bw.Write(self.WinLoseCash);
                    bw.Write(self.xWinCash);
                    bw.Write(self.WinCash);
                }
                return ms.ToArray();
            }
        }

        public static TCCPayCash Desserialize(byte[] data)
        {
            var st = new TCCPayCash();
            using (var ms = new MemoryStream(data))
            {
                using (var br = new BinaryReader(ms))
                {
                    st.UserId = br.ReadInt64();
                    st.WinLoseCash = br.ReadInt64();
                    st.xWinCash = br.ReadInt32();
                    st.WinCash = br.ReadInt64();
                }
            }
            return st;
        }
    }
}
