/*
 * Carries the MPK3 reply, a required array of PokerHistory records, and defines PokerHistory
 * itself with a hand-written binary form. Serialize writes the fields in a fixed order and
 * Desserialize reads them back in exactly that order, so the two methods must always change
 * together. RegisterType exposes the custom type code taken from CustomTypeDefine.
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;
using UnityEngine;

namespace GameProtocol.MPK
{

    public class MPK3_Response : GameProtocol.Protocol.ResponseBase
    {
        /// <summary>
        /// Trả về lịch sử Mini Poker
        /// </summary>
        public MPK3_Response(Dictionary<byte, object> data) : base(data)
        {
            // The constructor assigns the same CodeRun value that SetCodeRun assigns, so the code
            // is set even if SetCodeRun is not called.
            CodeRun = CodeRunDefine.MPK3.ToString();
        }

        /// <summary>
        /// Đăng kí mã lệnh xử lý
        /// </summary>
        public override void SetCodeRun()
        {
            CodeRun = CodeRunDefine.MPK3.ToString();
        }
        /// <summary>
        ///  Lịch sử Mini Poker
        /// </summary>
        [DataMember(Code = (byte)ResponseKeyMPK.Histories, IsOptional = false)]
        public PokerHistory[] Histories { get; set; }
    }

    /// <summary>
    /// Thong tin lich su cho
    /// </summary>
    public class PokerHistory
    {
        /// <summary>
        /// Field layout on the wire is GameSession (8 bytes), Blind (8), card count (4), the cards
        /// (1 each), WinCash (8), then CreateTime as a length-prefixed string.
        /// </summary>
        public long GameSession;
        public long Blind;
        public byte[] Cards;
        public long WinCash;
        public string CreateTime;
        public PokerHistory() { }

        public static byte RegisterType
        {
            get
            {
                return (byte)CustomTypeDefine.PokerHistory;
            }
        }

        public static byte[] Serialize(object data)
        {
            PokerHistory obj = (PokerHistory)data;
            using (var stream = new System.IO.MemoryStream())
            using (var writer = new System.IO.BinaryWriter(stream))
            {
                writer.Write(obj.GameSession);
                writer.Write(obj.Blind);
                // The card count is written as a 4-byte int ahead of the bytes so the reader knows
                // how many to take. With 9 cards and a 19-character ASCII CreateTime the record is
                // 8+8+4+9+8+1+19 = 57 bytes.
                int numOfCards = obj.Cards.Length;
                writer.Write(numOfCards);
                foreach (var item in obj.Cards)
                {
                    writer.Write(item);
                }
                writer.Write(obj.WinCash);
                writer.Write(obj.CreateTime);
                byte[] m = stream.ToArray();
                return m;
            }
        }
        /// <summary>
        /// Reads in the same order Serialize wrote. If the data ends early, BinaryReader throws
        /// EndOfStreamException.
        /// </summary>
        public static PokerHistory Desserialize(byte[] data)
        {
            PokerHistory p = new PokerHistory();
            using (var stream = new System.IO.MemoryStream(data))
            using (var reader = new System.IO.BinaryReader(stream))
            {
                p.GameSession = reader.ReadInt64();
                p.Blind = reader.ReadInt64();
                int numOfCards = reader.ReadInt32();
                p.Cards = new byte[numOfCards];
                for (int i = 0; i < numOfCards; i++)
                {
                    p.Cards[i] = reader.ReadByte();
                }
                p.WinCash = reader.ReadInt64();
                p.CreateTime = reader.ReadString();
            }
            return p;
        }
		
		
		 public override string ToString()
        {
            // Builds the text with Unity's JsonUtility instead of assembling it by hand.
            return JsonUtility.ToJson(this);
        }
    }
}
