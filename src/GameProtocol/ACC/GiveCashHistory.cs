/*
 * Record for one give-cash history entry, with a fixed binary layout made of two strings and three
 * 64-bit integers. Serialize and Desserialize pass the fields through BinaryWriter and
 * BinaryReader in the same order. Each string is written with a length prefix, so a reader can
 * only find later fields by walking them in order. RegisterType pairs a constant byte with this
 * pair of methods.
 */
using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using System.IO;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class GiveCashHistory {
        public GiveCashHistory() {
        }
        
		/// <summary> 
		///CreateTime 
		///***
		///
		///*** 
		///</summary>         
        public String CreateTime { get; set; }
		/// <summary> 
		///Transaction 
		///***
		///
		///*** 
		///</summary>         
        public Int64 Transaction { get; set; }
		/// <summary> 
		///Amount 
		///***
		///
		///*** 
		///</summary>         
        public Int64 Amount { get; set; }
		/// <summary> 
		///CurrentCash 
		///***
		///
		///*** 
		///</summary>         
        public Int64 CurrentCash { get; set; }
		/// <summary> 
		///Receiver 
		///***
		///
		///*** 
		///</summary>         
        public String Receiver { get; set; }
        
        /// <summary>
        /// Constant type code for this record; it differs from the codes of Distributor, UserGames
        /// and VipDetail.
        /// </summary>
        public static byte RegisterType {
            get {
                return (byte) 111;
            }
        }

        /// <summary>
        /// Writes CreateTime, Transaction, Amount, CurrentCash, then Receiver; both strings must be
        /// non-null or BinaryWriter throws. Example: a 10-character ASCII CreateTime and Receiver
        /// "Bob" give 11 + 8 + 8 + 8 + 4 = 39 bytes.
        /// </summary>
        public static byte[] Serialize(object data) {
            GiveCashHistory VO = (GiveCashHistory)data;
            byte[] serializeData;
            using (MemoryStream m = new MemoryStream()) {
                using (BinaryWriter writer = new BinaryWriter(m)) {
                    writer.Write(VO.CreateTime);
                    writer.Write(VO.Transaction);
                    writer.Write(VO.Amount);
                    writer.Write(VO.CurrentCash);
                    writer.Write(VO.Receiver);
                }
                // Copied out once the writer's block has finished writing and closed the stream.
                serializeData = m.ToArray();
            }

            return serializeData;
        }

        /// <summary>
        /// Reads the fields back in Serialize's order: string, three Int64 values, then string.
        /// Input too short for any field throws EndOfStreamException.
        /// </summary>
        public static GiveCashHistory Desserialize(byte[] data) {
            GiveCashHistory VO = new GiveCashHistory();
            using (MemoryStream m = new MemoryStream(data)) {
                using (BinaryReader reader = new BinaryReader(m)) {
                    
					VO.CreateTime = reader.ReadString();
					VO.Transaction = reader.ReadInt64();
					VO.Amount = reader.ReadInt64();
					VO.CurrentCash = reader.ReadInt64();
					VO.Receiver = reader.ReadString();
                }
            }

            return VO;
        }

    }
}
