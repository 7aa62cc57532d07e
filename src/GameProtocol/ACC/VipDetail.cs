/*
 * Record for one VIP level: a byte ID, a name string and a 32-bit minimum point threshold.
 * Serialize writes these three fields in order with BinaryWriter, and Desserialize reads them back
 * in that same order, so the two must change together. RegisterType supplies the record's constant
 * type byte, and ToString renders a compact one-line form for logs or debugging.
 */
using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using System.Text;
using System.IO;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class VipDetail {
        public VipDetail() {
        }
        
		/// <summary> 
		///VipId 
		///***
		///vip level id
		///*** 
		///</summary>         
        public Byte VipId { get; set; }
		/// <summary> 
		///VipName 
		///***
		///vip level title
		///*** 
		///</summary>         
        public String VipName { get; set; }
		/// <summary> 
		///MinVip 
		///***
		///Điểm VIP tối thiểu
		///*** 
		///</summary>         
        public Int32 MinVip { get; set; }
        
        /// <summary>
        /// Constant type byte for this record, distinct from the codes used by the other records.
        /// </summary>
        public static byte RegisterType {
            get {
                return (byte) 86;
            }
        }

        /// <summary>
        /// Writes VipId (1 byte), VipName (length-prefixed) and MinVip (4 bytes); a null VipName
        /// makes BinaryWriter throw. Example: VipName "Gold" gives 1 + 5 + 4 = 10 bytes.
        /// </summary>
        public static byte[] Serialize(object data) {
            VipDetail VO = (VipDetail)data;
            byte[] serializeData;
            using (MemoryStream m = new MemoryStream()) {
                using (BinaryWriter writer = new BinaryWriter(m)) {
                    writer.Write(VO.VipId);
                    writer.Write(VO.VipName);
                    writer.Write(VO.MinVip);
                }
                serializeData = m.ToArray();
            }

            return serializeData;
        }

        /// <summary>
        /// Reads byte, string, then Int32 in Serialize's order; a truncated buffer throws
        /// EndOfStreamException.
        /// </summary>
        public static VipDetail Desserialize(byte[] data) {
            VipDetail VO = new VipDetail();
            using (MemoryStream m = new MemoryStream(data)) {
                using (BinaryReader reader = new BinaryReader(m)) {
                    
					VO.VipId = reader.ReadByte();
					VO.VipName = reader.ReadString();
					VO.MinVip = reader.ReadInt32();
                }
            }

            return VO;
        }
        
        
        /// <summary>
        /// Builds a brace-wrapped list with no spaces after commas. Example: VipId 3, VipName
        /// "Gold", MinVip 500 gives {VipId: 3,VipName: "Gold",MinVip: 500}. Quotes inside the name
        /// are not escaped.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("{");
            builder.AppendFormat("VipId: {0}", this.VipId).Append(",");
            builder.AppendFormat("VipName: \"{0}\"", this.VipName).Append(",");
            builder.AppendFormat("MinVip: {0}", this.MinVip);
            builder.Append("}");
            return builder.ToString();
        }
        
    }
}
