/*
 * Groups the pay records for one slot: slot id, total pay money and an array of TCCPayCash. Each
 * player entry is serialized by TCCPayCash.Serialize into its own array and written with an Int32
 * length in front. Desserialize reverses this by reading that length and passing exactly those
 * bytes to TCCPayCash.Desserialize.
 */
using System;
using System.IO;
using Photon.SocketServer;
using GameProtocol;

namespace GameProtocol.TCC
{
    public class TCCSlotPayCash
    {
        public TCCSlotPayCash()
        {
        }

        public byte SlotId { get; set; }

        public Int64 TotalPayMoney { get; set; }

        public TCCPayCash[] Players { get; set; }

        public static byte RegisterType { get { return 51; } }

        public static byte[] Serialize(object data)
        {
            var self = (TCCSlotPayCash)data;
            using (var ms = new MemoryStream())
            {
                using (var bw = new BinaryWriter(ms))
                {
                    bw.Write(self.SlotId);
                    bw.Write(self.TotalPayMoney);
                    // Players must be non-null. Each entry takes 4 + 28 = 32 bytes, so two players
                    // give 1 + 8 + 4 + 64 = 77 bytes in all.
                    var lengthListUserBet = self.Players.Length;
                    bw.Write(lengthListUserBet);
                    foreach (var item in self.Players)
                    {
                        var arrayData = TCCPayCash.Serialize(item);
                        bw.Write(arrayData.Length);
                        bw.Write(arrayData);
                    }
                }
                return ms.ToArray();
            }
        }

        public static TCCSlotPayCash Desserialize(byte[] data)
        {
            var st = new TCCSlotPayCash();
            using (var ms = new MemoryStream(data))
            {
                using (var br = new BinaryReader(ms))
                {
                    st.SlotId = br.ReadByte();
                    st.TotalPayMoney = br.ReadInt64();
                    var lengthListUserBet = br.ReadInt32();
                    st.Players = new TCCPayCash[lengthListUserBet];
                    for (var idx = 0; idx < lengthListUserBet; idx++)
                    {
                        // The per-entry length keeps entries separate, so each inner reader sees
                        // only its own block.
                        var lenArray = br.ReadInt32();
                        st.Players[idx] = TCCPayCash.Desserialize(br.ReadBytes(lenArray));
                    }
                }
            }
            return st;
        }
    }
}
