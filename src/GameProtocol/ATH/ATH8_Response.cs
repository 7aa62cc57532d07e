/*
 * Defines the Serializable ATH8 response, which returns a required array of GameConfig entries,
 * and GameConfig itself with its own binary form. Serialize writes GameID, Active, a Jackpots
 * count, the Jackpots values, the Blinds values, and then IsEvent, Address, Port, FreeSpin and
 * IsShow. Desserialize reads that same sequence back, so any change to the order in one method
 * must be mirrored in the other. RegisterType gives GameConfig the byte code 'G'.
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ParameterCode = GameProtocol.ATH.ATH_ParameterCode;

namespace GameProtocol.ATH
{
    [Serializable]
    public class ATH8_Response : ResponseBase
    {
        public ATH8_Response(Dictionary<byte, object> dict) : base(dict)
        {
            CodeRun = "ATH8";
        }

		[DataMember(Code = (byte)ParameterCode.Games, IsOptional = false)]
        public GameConfig[] Games { get; set; }

		public override void SetCodeRun()
        {
            CodeRun = "ATH8";
        }

    }

    public class GameConfig
    {
        public GameConfig()
        { }

        public string GameID { get; set; }
        public bool Active { get; set; }
        public long[] Jackpots { get; set; }
        public long[] Blinds { get; set; }
        public bool IsEvent { get; set; }
        public string Address { get; set; }
        public int Port { get; set; }
        public int FreeSpin { get; set; }
        public bool IsShow { get; set; }

        /// <summary>
        /// Returns the character 'G' as a byte (71), which differs from AnnCate's 'C'.
        /// </summary>
        public static byte RegisterType
        {
            get
            {
                return (byte)'G';
            }
        }

        /// <summary>
        /// Jackpots, Blinds, GameID and Address must be non-null, because a null array fails on
        /// Length or in the loop and BinaryWriter rejects a null string. For example, GameID "g",
        /// two jackpots, two blinds and Address "a" give 2 + 1 + 4 + 16 + 16 + 1 + 2 + 4 + 4 + 1 =
        /// 51 bytes.
        /// </summary>
        public static byte[] Serialize(object data)
        {
            var instance = (GameConfig)data;

            using (var ms = new System.IO.MemoryStream())
            using (var bw = new System.IO.BinaryWriter(ms))
            {
                bw.Write(instance.GameID);
                bw.Write(instance.Active);
                
                // Only the Jackpots count is written and Blinds gets no count of its own, so
                // Blinds must have exactly as many entries as Jackpots for the reader to stay
                // aligned.
                var size = instance.Jackpots.Length;
                bw.Write(size);
                foreach (var item in instance.Jackpots)
                {
                    bw.Write(item);
                }
                foreach (var item in instance.Blinds)
                {
                    bw.Write(item);
                }
                bw.Write(instance.IsEvent);
                bw.Write(instance.Address);
                bw.Write(instance.Port);
                bw.Write(instance.FreeSpin);
                bw.Write(instance.IsShow);
                return ms.ToArray();
            }
        }

        public static GameConfig Desserialize(byte[] data)
        {
            var instance = new GameConfig();
            using (var ms = new System.IO.MemoryStream(data))
            using (var br = new System.IO.BinaryReader(ms))
            {
                instance.GameID = br.ReadString();
                instance.Active = br.ReadBoolean();
                // This single count sizes both arrays, matching the one count that Serialize
                // writes.
                var sizeOfList = br.ReadInt32();
                instance.Jackpots = new long[sizeOfList];
                for (int i = 0; i < sizeOfList; i++)
                {
                    instance.Jackpots[i] = br.ReadInt64();
                }
                // This reuses the Jackpots count, which is why Serialize needs Blinds to be the
                // same length.
                instance.Blinds = new long[sizeOfList];
                for (int i = 0; i < sizeOfList; i++)
                {
                    instance.Blinds[i] = br.ReadInt64();
                }
                instance.IsEvent = br.ReadBoolean();
                instance.Address = br.ReadString();
                instance.Port = br.ReadInt32();
                instance.FreeSpin = br.ReadInt32();
                instance.IsShow = br.ReadBoolean();
            }

            return instance;
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("{");
            sb.AppendFormat("GameID: \"{0}\"", GameID).Append(", ");
            sb.AppendFormat("Active: {0}", Active).Append(", ");
            // Jackpots and Blinds are joined with ", " and must be non-null here as well; Jackpots
            // {5, 10} prints as "Jackpots: 5, 10".
            sb.AppendFormat("Jackpots: {0}", string.Join(", ", Jackpots.Select(x => x.ToString()).ToArray())).Append(", ");
            sb.AppendFormat("Blinds: {0}", string.Join(", ", Blinds.Select(x => x.ToString()).ToArray())).Append(", ");
            sb.AppendFormat("IsEvent: {0}", IsEvent).Append(", ");
            sb.AppendFormat("Address: \"{0}\"", Address).Append(", ");
            sb.AppendFormat("Port: {0}", Port).Append(", ");
            sb.AppendFormat("FreeSpin: {0}", FreeSpin).Append(", ");
            sb.AppendFormat("IsShow: {0}", IsShow);
            sb.Append("}");
            return sb.ToString();
        }
    }
}
