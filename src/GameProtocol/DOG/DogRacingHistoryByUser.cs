/*
 * Packs one race from a player's history into bytes and back. Serialize writes the session, the
 * result bytes, the win, the bets and the time, with each array behind an Int32 count.
 * Desserialize reads the same fields in the same order. Null arrays and a null time come back as
 * empty values, not null.
 */
namespace GameProtocol.DOG
{
    /// <summary>
    /// One race of the player's history (DOG8_Response.Histories): DogRacingHistory plus what the
    /// player bet and won, like RAD.RacingDogHistoryByUser.
    /// </summary>
    public class DogRacingHistoryByUser
    {
        public DogRacingHistoryByUser() { }

        public long GameSession { get; set; }
        public byte[] Result { get; set; }
        public long WinCash { get; set; }
        public long[] CashBets { get; set; }
        public string CreateTime { get; set; }

        /// <summary>
        /// 'U' is this type's registration code; it must not clash with another custom type such as
        /// DogRacing's 'D'.
        /// </summary>
        public static byte RegisterType { get { return (byte)'U'; } }
        /// <summary>
        /// GameSession, Result (Int32 count and bytes), WinCash, CashBets (Int32 count and
        /// Int64s), CreateTime. Null arrays go as empty, a null CreateTime as "".
        /// </summary>
        public static byte[] Serialize(object data)
        {
            DogRacingHistoryByUser h = (DogRacingHistoryByUser)data;
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                using (System.IO.BinaryWriter w = new System.IO.BinaryWriter(ms))
                {
                    w.Write(h.GameSession);
                    byte[] result = h.Result ?? new byte[0];
                    w.Write(result.Length);
                    // Write(byte[]) adds no length of its own, which is why the count is written
                    // just before it.
                    w.Write(result);
                    w.Write(h.WinCash);
                    long[] bets = h.CashBets ?? new long[0];
                    w.Write(bets.Length);
                    foreach (long bet in bets)
                    {
                        w.Write(bet);
                    }
                    // BinaryWriter puts the string's length in front of it, so ReadString below
                    // can find where it ends.
                    w.Write(h.CreateTime ?? string.Empty);
                }
                return ms.ToArray();
            }
        }
        public static DogRacingHistoryByUser Desserialize(byte[] data)
        {
            DogRacingHistoryByUser h = new DogRacingHistoryByUser();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(data))
            {
                using (System.IO.BinaryReader r = new System.IO.BinaryReader(ms))
                {
                    h.GameSession = r.ReadInt64();
                    // The Int32 count is read first, then that many result bytes. With 6 result
                    // bytes and 2 bets, the record is 8+4+6+8+4+16 = 46 bytes before the
                    // CreateTime string.
                    h.Result = r.ReadBytes(r.ReadInt32());
                    h.WinCash = r.ReadInt64();
                    h.CashBets = new long[r.ReadInt32()];
                    for (int i = 0; i < h.CashBets.Length; i++)
                    {
                        h.CashBets[i] = r.ReadInt64();
                    }
                    // CreateTime comes last, so no field depends on where it ends.
                    h.CreateTime = r.ReadString();
                }
            }
            return h;
        }
    }
}
