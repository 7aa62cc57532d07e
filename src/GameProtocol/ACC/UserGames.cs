/*
 * Record for one user's per-game play totals: a user ID, a string key, a play count, a total
 * amount bet and a total amount won. It has a fixed binary layout written by Serialize and read by
 * Desserialize in identical order. The play count is 32-bit while both cash totals are 64-bit, and
 * that width difference is part of the layout. RegisterType gives the record its constant type
 * byte.
 */
using System;
using Photon.SocketServer.Rpc;
using GameProtocol.Controller;
using GameProtocol.Data;
using System.IO;
using GameProtocol.Rpc;

namespace GameProtocol.ACC {
    public class UserGames {
        public UserGames() {
        }
        
		/// <summary> 
		///UserId 
		///***
		///ID người chơi
		///*** 
		///</summary>         
        public Int64 UserId { get; set; }
		/// <summary> 
		///CNID 
		///***
		///Tên class
		///*** 
		///</summary>         
        public String CNID { get; set; }
		/// <summary> 
		///Total 
		///***
		///Tổng số lần chơi
		///*** 
		///</summary>         
        public Int32 Total { get; set; }
		/// <summary> 
		///TotalBet 
		///***
		///Tổng số cash đặt cược
		///*** 
		///</summary>         
        public Int64 TotalBet { get; set; }
		/// <summary> 
		///TotalWinCash 
		///***
		///Tổng số cash thắng cược
		///*** 
		///</summary>         
        public Int64 TotalWinCash { get; set; }
        
        /// <summary>
        /// Constant type byte for this record, kept distinct from the other record types' codes.
        /// </summary>
        public static byte RegisterType {
            get {
                return (byte) 103;
            }
        }

        /// <summary>
        /// Writes UserId (8 bytes), CNID (length-prefixed), Total (4 bytes), TotalBet and
        /// TotalWinCash (8 bytes each). CNID must be non-null. Example: CNID "ABC" gives 8 + 4 + 4
        /// + 8 + 8 = 32 bytes.
        /// </summary>
        public static byte[] Serialize(object data) {
            UserGames VO = (UserGames)data;
            byte[] serializeData;
            using (MemoryStream m = new MemoryStream()) {
                using (BinaryWriter writer = new BinaryWriter(m)) {
                    writer.Write(VO.UserId);
                    writer.Write(VO.CNID);
                    writer.Write(VO.Total);
                    writer.Write(VO.TotalBet);
                    writer.Write(VO.TotalWinCash);
                }
                serializeData = m.ToArray();
            }

            return serializeData;
        }

        /// <summary>
        /// Mirrors Serialize's order; reading Total as a wider integer here would misalign both
        /// cash totals. A short buffer throws EndOfStreamException.
        /// </summary>
        public static UserGames Desserialize(byte[] data) {
            UserGames VO = new UserGames();
            using (MemoryStream m = new MemoryStream(data)) {
                using (BinaryReader reader = new BinaryReader(m)) {
                    
					VO.UserId = reader.ReadInt64();
					VO.CNID = reader.ReadString();
					VO.Total = reader.ReadInt32();
					VO.TotalBet = reader.ReadInt64();
					VO.TotalWinCash = reader.ReadInt64();
                }
            }

            return VO;
        }

    }
}
