/*
 * Defines the MBS message family: a push with current and win cash, requests and responses for
 * MBS1 to MBS4, and the BigSmallHistory record. MBS1_Response carries round status with big and
 * small totals, state, remaining time, dice and session. MBS2 sends a bet amount and slot and
 * answers with current cash. MBS3 and MBS4 return histories under code 16, as BigSmallHistory
 * objects or as raw byte arrays. BigSmallHistory converts itself to bytes in a fixed field order
 * and back, and its reader rejects a dice count larger than the bytes left.
 */
using System.Collections.Generic;
using Photon.SocketServer.Rpc;
using GameProtocol.Protocol;
using Photon.SocketServer;

namespace GameProtocol.MBS
{
    public class BigSmallHistory
    {
        public BigSmallHistory()
        {
        }

        public long GameSession { get; set; }

        public long TotalBigBet { get; set; }

        public long TotalSmallBet { get; set; }

        public long TotalBigRefund { get; set; }

        public long TotalSmallRefund { get; set; }

        public byte[] Dices { get; set; }

        public long WinCash { get; set; }

        public string CreateTime { get; set; }

        /// <summary>
        /// Returns the byte of the character 'B' (66).
        /// </summary>
        public static byte RegisterType
        {
            get
            {
                return (byte)'B';
            }
        }

        /// <summary>
        /// Layout: GameSession and the four totals as 8-byte longs, the dice count as a 4-byte int
        /// followed by one byte per die, WinCash as 8 bytes, then CreateTime as a length-prefixed
        /// string. Dices and CreateTime must be non-null. Example: three dice and CreateTime "x"
        /// give 40 + 4 + 3 + 8 + 2 = 57 bytes.
        /// </summary>
        public static byte[] Serialize(object data)
        {
            var result = (BigSmallHistory)data;

            using (var stream = new System.IO.MemoryStream())
            {
                using (var writer = new System.IO.BinaryWriter(stream))
                {
                    writer.Write(result.GameSession);
                    writer.Write(result.TotalBigBet);
                    writer.Write(result.TotalSmallBet);
                    writer.Write(result.TotalBigRefund);
                    writer.Write(result.TotalSmallRefund);
                    var size = result.Dices.Length;
                    writer.Write(size);
                    foreach (var item in result.Dices)
                    {
                        writer.Write(item);
                    }

                    writer.Write(result.WinCash);
                    writer.Write(result.CreateTime);
                }
                return stream.ToArray();
            }
        }

        public static BigSmallHistory Desserialize(byte[] data)
        {
            var result = new BigSmallHistory();
            using (var stream = new System.IO.MemoryStream(data))
            {
                using (var reader = new System.IO.BinaryReader(stream))
                {
                    result.GameSession = reader.ReadInt64();
                    result.TotalBigBet = reader.ReadInt64();
                    result.TotalSmallBet = reader.ReadInt64();
                    result.TotalBigRefund = reader.ReadInt64();
                    result.TotalSmallRefund = reader.ReadInt64();
                    var size = reader.ReadInt32();
                    // Each die is one byte, so the count may not exceed the bytes left. In the
                    // 57-byte example, 13 bytes remain after the count, so 3 passes and 14 would
                    // throw.
                    if (size < 0 || size > stream.Length - stream.Position)
                    {
                        throw new System.IO.EndOfStreamException();
                    }
                    result.Dices = new byte[size];
                    for (int i = 0; i < size; i++)
                    {
                        result.Dices[i] = reader.ReadByte();
                    }

                    result.WinCash = reader.ReadInt64();
                    // CreateTime is read last, as Serialize writes it; if the buffer ends early
                    // the reader throws EndOfStreamException.
                    result.CreateTime = reader.ReadString();
                }
            }

            return result;
        }
    }

    public class MBS0_Push : PushBase
    {
        /// <summary>
        /// MBS0_Push has only the dictionary constructor and sets CodeRun only through SetCodeRun.
        /// </summary>
        public MBS0_Push(Dictionary<byte, object> data)
            : base(data)
        {
        }

        public override void SetCodeRun()
        {
            CodeRun = "MBS0";
        }

        [DataMember(Code = 11, IsOptional = false)]
        public long CurrentCash { get; set; }

        [DataMember(Code = 20, IsOptional = false)]
        public long WinCash { get; set; }
    }

    public class MBS1_Request : RequestBase
    {
        public MBS1_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public MBS1_Request()
        {
        }

        public override void SetCodeRun()
        {
            CodeRun = "MBS1";
        }
    }

    public class MBS1_Response : ResponseBase
    {
        public MBS1_Response(Dictionary<byte, object> data)
            : base(data)
        {
            // CodeRun is set here and again in SetCodeRun, both times to "MBS1".
            CodeRun = "MBS1";
        }

        public override void SetCodeRun()
        {
            CodeRun = "MBS1";
        }

        [DataMember(Code = 12, IsOptional = true)]
        public long SmallMoney { get; set; }

        [DataMember(Code = 13, IsOptional = true)]
        public long SmallCount { get; set; }

        [DataMember(Code = 14, IsOptional = true)]
        public long BigMoney { get; set; }

        [DataMember(Code = 15, IsOptional = true)]
        public long BigCount { get; set; }

        /// <summary>
        /// Histories is a raw byte array under code 16, the same code MBS3_Response uses for
        /// BigSmallHistory[] and MBS4_Response uses for List&lt;byte[]&gt;.
        /// </summary>
        [DataMember(Code = 16, IsOptional = true)]
        public byte[] Histories { get; set; }

        [DataMember(Code = 17, IsOptional = true)]
        public byte GameState { get; set; }

        [DataMember(Code = 18, IsOptional = true)]
        public long RemainTime { get; set; }

        /// <summary>
        /// Dices uses code 19 here and holds one byte per die, the same form as
        /// BigSmallHistory.Dices.
        /// </summary>
        [DataMember(Code = 19, IsOptional = true)]
        public byte[] Dices { get; set; }

        [DataMember(Code = 24, IsOptional = true)]
        public long GameSession { get; set; }

        [DataMember(Code = 22, IsOptional = true)]
        public long SmallBet { get; set; }

        [DataMember(Code = 23, IsOptional = true)]
        public long BigBet { get; set; }
    }

    public class MBS2_Request : RequestBase
    {
        public MBS2_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public MBS2_Request()
        {
        }

        public override void SetCodeRun()
        {
            CodeRun = "MBS2";
        }

        /// <summary>
        /// CashBet uses code 10 and Slot uses code 21, both required. MBS2_Response returns only
        /// CurrentCash, under code 11, which MBS0_Push also uses.
        /// </summary>
        [DataMember(Code = 10, IsOptional = false)]
        public long CashBet { get; set; }

        [DataMember(Code = 21, IsOptional = false)]
        public byte Slot { get; set; }
    }

    public class MBS2_Response : ResponseBase
    {
        public MBS2_Response(Dictionary<byte, object> data)
            : base(data)
        {
            CodeRun = "MBS2";
        }

        public override void SetCodeRun()
        {
            CodeRun = "MBS2";
        }

        [DataMember(Code = 11, IsOptional = true)]
        public long CurrentCash { get; set; }
    }

    public class MBS3_Request : RequestBase
    {
        public MBS3_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public MBS3_Request()
        {
        }

        public override void SetCodeRun()
        {
            CodeRun = "MBS3";
        }
    }

    public class MBS3_Response : ResponseBase
    {
        /// <summary>
        /// Unlike the MBS1 and MBS2 responses, this constructor does not set CodeRun; it is
        /// assigned only in SetCodeRun.
        /// </summary>
        public MBS3_Response(Dictionary<byte, object> data)
            : base(data)
        {
        }

        public override void SetCodeRun()
        {
            CodeRun = "MBS3";
        }

        [DataMember(Code = 16, IsOptional = false)]
        public BigSmallHistory[] Histories { get; set; }
    }

    public class MBS4_Request : RequestBase
    {
        public MBS4_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest)
        {
        }

        public MBS4_Request()
        {
        }

        public override void SetCodeRun()
        {
            CodeRun = "MBS4";
        }
    }

    public class MBS4_Response : ResponseBase
    {
        public MBS4_Response(Dictionary<byte, object> dict)
            : base(dict)
        {
            // Among these MBS responses, only MBS4_Response sets Flag (to 0 in both constructors)
            // and only it has a parameterless constructor.
            Flag = 0;
        }

        public MBS4_Response()
        {
            Flag = 0;
        }

        public override void SetCodeRun()
        {
            CodeRun = "MBS4";
        }

        [DataMember(Code = 16, IsOptional = false)]
        public List<byte[]> Histories { get; set; }
    }
}
