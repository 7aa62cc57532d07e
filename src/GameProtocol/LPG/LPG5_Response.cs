/*
 * LPG5 response that carries histories as a list of raw byte arrays, alongside two record types
 * with their own byte formats. LPGHistory holds one game's session and time strings, bet amounts,
 * result triples, win cash and a point value; LPG_Player holds a nickname, cash, avatar and user
 * id. Each has a static RegisterType byte plus Serialize and Desserialize methods, which must read
 * fields in exactly the order they were written. LPGHistory.Desserialize checks each count against
 * the bytes left and throws EndOfStreamException on a negative or too-large value.
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;

namespace GameProtocol.LPG
{
    public class LPG5_Response : ResponseBase
    {
        public LPG5_Response(Dictionary<byte, object> dict)
            : base(dict)
        {
            Flag = 0;
        }

        public LPG5_Response()
        {
            Flag = 0;
        }

        public override void SetCodeRun()
        {
            CodeRun = "LPG5";
        }

        /// <summary>
        /// These histories are byte arrays, not the LPGHistory objects of LPG3_Response, although
        /// both use code 22.
        /// </summary>
        [DataMember(Code = 22, IsOptional = false)]
        public List<byte[]> Histories { get; set; }
    }

    public class LPGHistory
    {
        public LPGHistory()
        {
        }

        public string GameSession { get; set; }

        public string GameTime { get; set; }

        public long[] Betting { get; set; }

        public List<int[]> Result { get; set; }

        public long WinCash { get; set; }

        public int RootPoint { get; set; }

        public static byte RegisterType
        {
            get
            {
                return 17;
            }
        }

        /// <summary>
        /// Layout: GameSession and GameTime as length-prefixed strings, the Betting count followed
        /// by 8-byte values, the Result count followed by three 4-byte ints per entry, then WinCash
        /// (8 bytes) and RootPoint (4 bytes). Betting, Result and both strings must be non-null.
        /// Example: "s1", "t", two bets and one result give 3 + 2 + 4 + 16 + 4 + 12 + 8 + 4 = 53
        /// bytes.
        /// </summary>
        public static byte[] Serialize(object data)
        {
            var result = (LPGHistory)data;

            using (var stream = new System.IO.MemoryStream())
            {
                using (var writer = new System.IO.BinaryWriter(stream))
                {
                    writer.Write(result.GameSession);
                    writer.Write(result.GameTime);
                    var sizeBetting = result.Betting.Length;
                    writer.Write(sizeBetting);
                    foreach (var item in result.Betting)
                    {
                        writer.Write(item);
                    }

                    var sizeResult = result.Result.Count;
                    writer.Write(sizeResult);
                    foreach (var item in result.Result)
                    {
                        // Only the first three values of each entry are written; a shorter array
                        // throws IndexOutOfRangeException, and any extra values are dropped.
                        for (int i = 0; i < 3; i++)
                        {
                            writer.Write(item[i]);
                        }
                    }

                    writer.Write(result.WinCash);
                    writer.Write(result.RootPoint);
                }
                return stream.ToArray();
            }
        }

        public static LPGHistory Desserialize(byte[] data)
        {
            var result = new LPGHistory();
            using (var stream = new System.IO.MemoryStream(data))
            {
                using (var reader = new System.IO.BinaryReader(stream))
                {
                    result.GameSession = reader.ReadString();
                    result.GameTime = reader.ReadString();
                    var sizeBetting = reader.ReadInt32();
                    // Each bet needs 8 bytes, so the count cannot exceed the remaining bytes
                    // divided by 8. In the 53-byte example, 44 bytes remain after the count, which
                    // allows up to 5.
                    if (sizeBetting < 0 || sizeBetting > (stream.Length - stream.Position) / sizeof(long))
                    {
                        throw new System.IO.EndOfStreamException();
                    }
                    result.Betting = new long[sizeBetting];
                    for (var i = 0; i < sizeBetting; i++)
                    {
                        result.Betting[i] = reader.ReadInt64();
                    }

                    var sizeResult = reader.ReadInt32();
                    // Each result entry takes 12 bytes; in the example, 24 bytes remain after the
                    // two bets and this count, which allows up to 2.
                    if (sizeResult < 0 || sizeResult > (stream.Length - stream.Position) / (3 * sizeof(int)))
                    {
                        throw new System.IO.EndOfStreamException();
                    }
                    result.Result = new List<int[]>();
                    for (var i = 0; i < sizeResult; i++)
                    {
                        // Each decoded entry is a fresh three-int array, matching the fixed width
                        // that Serialize writes.
                        result.Result.Add(new int[3]);
                        for (var j = 0; j < 3; j++)
                        {
                            result.Result[i][j] = reader.ReadInt32();
                        }
                    }

                    result.WinCash = reader.ReadInt64();
                    result.RootPoint = reader.ReadInt32();
                }
            }

            return result;
        }
    }

    public class LPG_Player
    {
        public LPG_Player()
        {
        }

        public string Nickname { get; set; }
        public long Cash { get; set; }
        public string Avatar { get; set; }
        public long UserId { get; set; }

        public static byte RegisterType
        {
            get
            {
                return 16;
            }
        }

        /// <summary>
        /// Writes Nickname, Cash (8 bytes), Avatar and UserId (8 bytes) in that order; a null
        /// Nickname or Avatar throws ArgumentNullException.
        /// </summary>
        public static byte[] Serialize(object data)
        {
            LPG_Player result = (LPG_Player)data;

            using (var stream = new System.IO.MemoryStream())
            {
                using (var writer = new System.IO.BinaryWriter(stream))
                {
                    writer.Write(result.Nickname);
                    writer.Write(result.Cash);
                    writer.Write(result.Avatar);
                    writer.Write(result.UserId);
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Reads the four fields in write order with no length checks; a truncated buffer makes the
        /// reader throw EndOfStreamException.
        /// </summary>
        public static LPG_Player Desserialize(byte[] data)
        {
            var result = new LPG_Player();
            using (var stream = new System.IO.MemoryStream(data))
            {
                using (var reader = new System.IO.BinaryReader(stream))
                {
                    result.Nickname = reader.ReadString();
                    result.Cash = reader.ReadInt64();
                    result.Avatar = reader.ReadString();
                    result.UserId = reader.ReadInt64();
                }
            }

            return result;
        }
    }
}
