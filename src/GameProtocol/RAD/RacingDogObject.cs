/*
 * Defines the plain data types nested inside RAD messages and the byte format each one travels in.
 * Each class pairs a static RegisterType code with a static Serialize, which writes its fields
 * through a BinaryWriter, and a static Desserialize, which reads them back through a BinaryReader
 * in the same order. The two must stay in step, because nothing in the bytes names the fields.
 * Arrays are written as an int32 count followed by their elements, and strings use BinaryWriter's
 * length-prefixed form.
 */
using System.IO;

namespace GameProtocol.RAD 
{
    //Player-racing dog
    public class DogPlayer
    {
        public string Nickname { get; set; }
        public long Cash { get; set; }
        public string Avatar { get; set; }
        public long UserId { get; set; }

        /// <summary>
        /// Each class in this file returns a different code (10, 114, 11 and 12); a new type needs
        /// a code that is not already taken.
        /// </summary>
        public static byte RegisterType { get { return 10; } }

        /// <summary>
        /// Casts data without a type check, so any other type throws InvalidCastException; Nickname
        /// and Avatar must be non-null, because BinaryWriter.Write(string) throws on null.
        /// </summary>
        public static byte[] Serialize(object data)
        {
            DogPlayer dodPlayer = (DogPlayer)data;

            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    bw.Write(dodPlayer.Nickname);
                    bw.Write(dodPlayer.Cash);
                    bw.Write(dodPlayer.Avatar);
                    bw.Write(dodPlayer.UserId);
                }
                // ToArray runs after the writer's using block so its buffered bytes have reached
                // ms; MemoryStream.ToArray still works once the writer has closed the stream.
                return ms.ToArray();
            }
        }


        /// <summary>
        /// Reads the fields in exactly the order Serialize wrote them; input shorter than that
        /// throws EndOfStreamException, and any trailing bytes are ignored.
        /// </summary>
        public static DogPlayer Desserialize(byte[] data)
        {
            DogPlayer obj = new DogPlayer();
            using (MemoryStream ms = new MemoryStream(data))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {               
                    obj.Nickname = br.ReadString();
                    obj.Cash = br.ReadInt64();
                    obj.Avatar = br.ReadString();
                    obj.UserId = br.ReadInt64();

                }
            }
            return obj;
        }
    }

    //Segment of dog
    public class Segment
    {
        public int Time { get; set; }
        public int Position { get; set; }

        public static byte RegisterType { get { return 114; } }

        /// <summary>
        /// Always produces 8 bytes: Time then Position as little-endian int32 values, so Time 5 and
        /// Position 3 give 05 00 00 00 03 00 00 00.
        /// </summary>
        public static byte[] Serialize(object data)
        {
            Segment obj = (Segment)data;

            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    bw.Write(obj.Time);
                    bw.Write(obj.Position);
                }
                return ms.ToArray();
            }
        }
        public static Segment Desserialize(byte[] data)
        {
            Segment obj = new Segment();
            using (MemoryStream ms = new MemoryStream(data))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    obj.Time = br.ReadInt32();
                    obj.Position = br.ReadInt32();
                }
            }
            return obj;
        }
    }

	public class RacingDogHistoryByUser
	{
		public long GameSession { get; set; }
		public byte[] Result { get; set; }
		public long WinCash { get; set; }
        //Total of cash den bid
        public long[] CashBets { get; set; }
		public string CreateTime { get; set; }

		public static byte RegisterType { get { return 11; } }
		public static byte[] Serialize(object data)
		{
			RacingDogHistoryByUser slotHistory = (RacingDogHistoryByUser)data;

			using (MemoryStream ms = new MemoryStream())
			{
				using (BinaryWriter bw = new BinaryWriter(ms))
				{
					bw.Write(slotHistory.GameSession);
                    // The layout is GameSession (8 bytes), the Result count (4) plus one byte per
                    // entry, WinCash (8), the CashBets count (4) plus 8 bytes per entry, then
                    // CreateTime. With 2 results and 3 bets that is 8+4+2+8+4+24 = 50 bytes before
                    // the string. Result, CashBets and CreateTime must all be non-null.
                    int length1 = slotHistory.Result.Length;
					bw.Write(length1);
                    foreach (byte marker in slotHistory.Result)
					{
						bw.Write(marker);
					}
					bw.Write(slotHistory.WinCash);
                    int length2 = slotHistory.CashBets.Length;
					bw.Write(length2);
                    foreach (long place in slotHistory.CashBets)
					{
						bw.Write(place);
					}
					bw.Write(slotHistory.CreateTime);
				}
				return ms.ToArray();
			}
		}
		public static RacingDogHistoryByUser Desserialize(byte[] data)
		{
			RacingDogHistoryByUser slotHistory = new RacingDogHistoryByUser();
			using (MemoryStream ms = new MemoryStream(data))
			{
				using (BinaryReader br = new BinaryReader(ms))
				{
					slotHistory.GameSession = br.ReadInt64();
					// The count comes straight from the input: a negative value makes the array
					// allocation throw, and a count larger than the remaining bytes ends in
					// EndOfStreamException.
					int length = br.ReadInt32();
					slotHistory.Result = new byte[length];
					for (int i = 0; i < length; i++)
					{
						slotHistory.Result[i] = br.ReadByte();
					}

					slotHistory.WinCash = br.ReadInt64();
					int length2 = br.ReadInt32();
					slotHistory.CashBets = new long[length2];
					for (int i = 0; i < length2; i++)
					{
                        slotHistory.CashBets[i] = br.ReadInt64();
					}

					slotHistory.CreateTime = br.ReadString();
				}
			}
			return slotHistory;
		}


	}

    public class RacingDogHistory
    {
        public long GameSession { get; set; }
        public byte[] Result { get; set; }    
        public string CreateTime { get; set; }

        public static byte RegisterType { get { return 12; } }
        public static byte[] Serialize(object data)
        {
            RacingDogHistory obj = (RacingDogHistory)data;

            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    bw.Write(obj.GameSession);
                    // With a 3-byte Result and a 10-character ASCII CreateTime, the output is 8 +
                    // 4 + 3 + 1 + 10 = 26 bytes, where the 1 is the string's length prefix.
                    int length1 = obj.Result.Length;
                    bw.Write(length1);
                    foreach (byte marker in obj.Result)
                    {
                        bw.Write(marker);
                    }
                    bw.Write(obj.CreateTime);
                }
                return ms.ToArray();
            }
        }
        public static RacingDogHistory Desserialize(byte[] data)
        {
            RacingDogHistory obj = new RacingDogHistory();
            using (MemoryStream ms = new MemoryStream(data))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    obj.GameSession = br.ReadInt64();

                    int length = br.ReadInt32();
                    obj.Result = new byte[length];
                    for (int i = 0; i < length; i++)
                    {
                        obj.Result[i] = br.ReadByte();
                    }
                    obj.CreateTime = br.ReadString();
                }
            }
            return obj;
        }


    }

}
