/*
 * Defines the ANN1 response, which carries a required array of Announce entries, and the AnnCate
 * record with its own binary form. AnnCate.Serialize writes CateId and then CateName, and
 * Desserialize reads them back in that same order, so the two methods must change together. The
 * response's constructor and SetCodeRun both set CodeRun to "ANN1".
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ParameterCode = GameProtocol.ANN.ANN_ParameterCode;

namespace GameProtocol.ANN
{
    public class ANN1_Response : ResponseBase
    {
        public ANN1_Response(Dictionary<byte, object> data) : base(data)
        {
            CodeRun = "ANN1";
        }

		public override void SetCodeRun()
        {
            CodeRun = "ANN1";
        }

		[DataMember(Code = (byte) ParameterCode.Announce, IsOptional = false)]
        public Announce[] Announces { get; set; }

    }

    public class AnnCate
    {
        public AnnCate()
        { }

        public byte CateId { get; set; }
        public string CateName { get; set; }

        /// <summary>
        /// Returns the character 'C' as a byte (67), which differs from the 'G' that GameConfig
        /// returns.
        /// </summary>
        public static byte RegisterType
        {
            get
            {
                return (byte)'C';
            }
        }

        /// <summary>
        /// The layout is one byte for CateId, then the string's length prefix and UTF-8 bytes, so
        /// CateId 3 and CateName "News" take 1 + 1 + 4 = 6 bytes. An argument that is not an
        /// AnnCate fails the cast, and a null CateName makes BinaryWriter throw.
        /// </summary>
        public static byte[] Serialize(object data)
        {
            var instance = (AnnCate)data;

            using (var ms = new System.IO.MemoryStream())
            using (var bw = new System.IO.BinaryWriter(ms))
            {
                bw.Write(instance.CateId);
                bw.Write(instance.CateName);

                return ms.ToArray();
            }
        }

        /// <summary>
        /// Fields are read in the order Serialize wrote them, so input shorter than that layout
        /// ends in an EndOfStreamException.
        /// </summary>
        public static AnnCate Desserialize(byte[] data)
        {
            var instance = new AnnCate();
            using (var ms = new System.IO.MemoryStream(data))
            using (var br = new System.IO.BinaryReader(ms))
            {
                instance.CateId = br.ReadByte();
                instance.CateName = br.ReadString();
            }

            return instance;
        }

        /// <summary>
        /// For CateId 3 and CateName News this yields {CateId: 3,CateName: "News"}, with no space
        /// after the comma.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("{");
            sb.AppendFormat("CateId: {0}", CateId).Append(",");
            sb.AppendFormat("CateName: \"{0}\"", CateName);
            sb.Append("}");
            return sb.ToString();
        }
    }
}
