/*
 * Holds one user's history row for a game session and packs it into bytes in a fixed order. The
 * order is an Int64 session, an Int32 dice count followed by that many bytes, TotalBet and
 * TotalWin as Int64, then UserBet and CreateTime as length-prefixed strings. Desserialize reads
 * the fields back in the same order.
 */
using System;
using System.IO;
using Photon.SocketServer;
using GameProtocol;

namespace GameProtocol.TCC
{
    public class TCCHistoryByUser
    {
        public TCCHistoryByUser()
        {
        }

        public Int64 GameSession { get; set; }

        public byte[] Dices { get; set; }

        public Int64 TotalBet { get; set; }

        public Int64 TotalWin { get; set; }

        public string UserBet { get; set; }

        public string CreateTime { get; set; }

        public static byte RegisterType { get { return 52; } }

        public static byte[] Serialize(object data)
        {
            var self = (TCCHistoryByUser)data;
            using (var ms = new MemoryStream())
            {
                using (var bw = new BinaryWriter(ms))
                {
                    bw.Write(self.GameSession);
                    // Dices must be non-null, and the Int32 count lets the reader size its array.
                    // With 3 dice, the fixed-width part is 8 + 4 + 3 + 8 + 8 = 31 bytes before the
                    // two strings.
                    var lengthToken = self.Dices.Length;
                    bw.Write(lengthToken);
                    foreach (var item in self.Dices)
                    {
                        bw.Write(item);
                    }
                    bw.Write(self.TotalBet);
                    bw.Write(self.TotalWin);
                    // Both strings are written with BinaryWriter's length prefix, so neither
                    // UserBet nor CreateTime may be null.
                    bw.Write(self.UserBet);
                    bw.Write(self.CreateTime);
                }
                return ms.ToArray();
            }
        }

        public static TCCHistoryByUser Desserialize(byte[] data)
        {
            var st = new TCCHistoryByUser();
            using (var ms = new MemoryStream(data))
            {
                using (var br = new BinaryReader(ms))
                {
                    st.GameSession = br.ReadInt64();
                    // The count read here sizes the array, so it must match the number of dice
                    // bytes that follow. Otherwise TotalBet and the later fields are read from the
                    // wrong offsets.
                    var lengthToken = br.ReadInt32();
                    st.Dices = new byte[lengthToken];
                    for (var idx = 0; idx < lengthToken; idx++)
                    {
                        st.Dices[idx] = br.ReadByte();
                    }
                    st.TotalBet = br.ReadInt64();
                    st.TotalWin = br.ReadInt64();
                    st.UserBet = br.ReadString();
                    st.CreateTime = br.ReadString();
                }
            }
            return st;
        }
    }
}
