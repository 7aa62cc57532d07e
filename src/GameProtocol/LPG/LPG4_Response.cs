/*
 * LPG4 response that carries a required list of LPGGlory entries, each a nickname paired with a
 * win amount. LPGGlory turns one entry into bytes and back: Serialize writes NickName as a
 * length-prefixed string followed by WinCash as 8 bytes, and Desserialize reads them in that same
 * order.
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;

namespace GameProtocol.LPG
{
    public class LPG4_Response : ResponseBase
    {
        public LPG4_Response(Dictionary<byte, object> dict)
            : base(dict)
        {
            Flag = 0;
        }

        public LPG4_Response()
        {
            Flag = 0;
        }

        public override void SetCodeRun()
        {
            CodeRun = "LPG4";
        }

        [DataMember(Code = 22, IsOptional = false)]
        public List<LPGGlory> Glories { get; set; }
    }

    public class LPGGlory
    {
        public LPGGlory()
        {
        }

        public string NickName { get; set; }
        public long WinCash { get; set; }

        /// <summary>
        /// Returns 14; LPG_Player and LPGHistory use 16 and 17.
        /// </summary>
        public static byte RegisterType
        {
            get
            {
                return 14;
            }
        }

        /// <summary>
        /// For NickName "abc" and WinCash 500 the output is 1 + 3 + 8 = 12 bytes; a null NickName
        /// throws ArgumentNullException.
        /// </summary>
        public static byte[] Serialize(object data)
        {
            var result = (LPGGlory)data;

            using (var stream = new System.IO.MemoryStream())
            {
                using (var writer = new System.IO.BinaryWriter(stream))
                {
                    writer.Write(result.NickName);
                    writer.Write(result.WinCash);
                }
                return stream.ToArray();
            }
        }

        public static LPGGlory Desserialize(byte[] data)
        {
            var result = new LPGGlory();
            using (var stream = new System.IO.MemoryStream(data))
            {
                using (var reader = new System.IO.BinaryReader(stream))
                {
                    result.NickName = reader.ReadString();
                    result.WinCash = reader.ReadInt64();
                }
            }

            return result;
        }
    }
}
