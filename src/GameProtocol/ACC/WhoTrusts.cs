using System;
using System.IO;

namespace GameProtocol.ACC {
    /// <summary>
    /// One player in the trust, friend and VIP lists (Histories of ACC11 to ACC14 and ACC18).
    /// </summary>
    public class WhoTrusts {
        public WhoTrusts() {
        }

        public Int64 UserId { get; set; }
        public String Nickname { get; set; }
        public String Avatar { get; set; }
        /// <summary>
        /// Language code, which picks the small flag shown beside the name.
        /// </summary>
        public String Language { get; set; }
        public Int32 Trust { get; set; }
        public Int32 totalMsg { get; set; }
        /// <summary>
        /// VIP level; the VIP list indexes its sprites with it.
        /// </summary>
        public Int32 Vip { get; set; }
        public String VipName { get; set; }
        public Int64 VipPoint { get; set; }

        public static byte RegisterType {
            get {
                return (byte) 101;
            }
        }

        /// <summary>
        /// Fields in declaration order; null strings go as empty.
        /// </summary>
        public static byte[] Serialize(object data) {
            WhoTrusts VO = (WhoTrusts)data;
            using (MemoryStream m = new MemoryStream()) {
                using (BinaryWriter writer = new BinaryWriter(m)) {
                    writer.Write(VO.UserId);
                    writer.Write(VO.Nickname ?? string.Empty);
                    writer.Write(VO.Avatar ?? string.Empty);
                    writer.Write(VO.Language ?? string.Empty);
                    writer.Write(VO.Trust);
                    writer.Write(VO.totalMsg);
                    writer.Write(VO.Vip);
                    writer.Write(VO.VipName ?? string.Empty);
                    writer.Write(VO.VipPoint);
                }
                return m.ToArray();
            }
        }

        public static WhoTrusts Desserialize(byte[] data) {
            WhoTrusts VO = new WhoTrusts();
            using (MemoryStream m = new MemoryStream(data)) {
                using (BinaryReader reader = new BinaryReader(m)) {
                    VO.UserId = reader.ReadInt64();
                    VO.Nickname = reader.ReadString();
                    VO.Avatar = reader.ReadString();
                    VO.Language = reader.ReadString();
                    VO.Trust = reader.ReadInt32();
                    VO.totalMsg = reader.ReadInt32();
                    VO.Vip = reader.ReadInt32();
                    VO.VipName = reader.ReadString();
                    VO.VipPoint = reader.ReadInt64();
                }
            }
            return VO;
        }
    }
}
