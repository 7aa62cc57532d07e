/*
 * Record type for a distributor with a fixed binary wire format. Serialize writes six fields in a
 * set order with BinaryWriter, and Desserialize reads them back in the same order. The two methods
 * must stay in step: adding, removing or reordering a field in one without the other shifts every
 * later read. RegisterType returns a constant byte paired with these methods.
 */
using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using System.IO;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class Distributor {
        public Distributor() {
        }
        
		/// <summary> 
		///Id 
		///***
		///
		///*** 
		///</summary>         
        public Int64 Id { get; set; }
		/// <summary> 
		///Name 
		///***
		///
		///*** 
		///</summary>         
        public String Name { get; set; }
		/// <summary> 
		///PhoneNumber 
		///***
		///
		///*** 
		///</summary>         
        public String PhoneNumber { get; set; }
		/// <summary> 
		///Address 
		///***
		///
		///*** 
		///</summary>         
        public String Address { get; set; }
		/// <summary> 
		///FbUrl 
		///***
		///
		///*** 
		///</summary>         
        public String FbUrl { get; set; }
		/// <summary> 
		///Level 
		///***
		///
		///*** 
		///</summary>         
        public Byte Level { get; set; }
        
        /// <summary>
        /// Fixed type code for this record; the four record types shown use the distinct values 86,
        /// 100, 103 and 111.
        /// </summary>
        public static byte RegisterType {
            get {
                return (byte) 100;
            }
        }

        /// <summary>
        /// Casts data to Distributor, so any other type throws InvalidCastException. BinaryWriter
        /// throws on null strings, so Name, PhoneNumber, Address and FbUrl must be non-null.
        /// Example: Name "Ann", PhoneNumber "123", Address "X", FbUrl "Y" gives 8 + 4 + 4 + 2 + 2 +
        /// 1 = 21 bytes.
        /// </summary>
        public static byte[] Serialize(object data) {
            Distributor VO = (Distributor)data;
            byte[] serializeData;
            using (MemoryStream m = new MemoryStream()) {
                using (BinaryWriter writer = new BinaryWriter(m)) {
                    writer.Write(VO.Id);
                    writer.Write(VO.Name);
                    writer.Write(VO.PhoneNumber);
                    writer.Write(VO.Address);
                    writer.Write(VO.FbUrl);
                    writer.Write(VO.Level);
                }
                // Runs after the writer's block has closed it; MemoryStream.ToArray still returns
                // the written bytes after the stream is closed.
                serializeData = m.ToArray();
            }

            return serializeData;
        }

        /// <summary>
        /// Rebuilds a Distributor by reading the fields in Serialize's order. A truncated array
        /// throws EndOfStreamException, and any extra trailing bytes are ignored.
        /// </summary>
        public static Distributor Desserialize(byte[] data) {
            Distributor VO = new Distributor();
            using (MemoryStream m = new MemoryStream(data)) {
                using (BinaryReader reader = new BinaryReader(m)) {
                    
					VO.Id = reader.ReadInt64();
					VO.Name = reader.ReadString();
					VO.PhoneNumber = reader.ReadString();
					VO.Address = reader.ReadString();
					VO.FbUrl = reader.ReadString();
					VO.Level = reader.ReadByte();
                }
            }

            return VO;
        }

    }
}
