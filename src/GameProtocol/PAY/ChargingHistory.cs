using System.IO;

namespace GameProtocol.PAY
{
    /// <summary>
    /// Thông tin lịch sử nạp thẻ
    /// </summary>
    public class ChargingHistory
    {
        /// <summary>
        /// Thông tin lịch sử nạp thẻ
        /// </summary>
        public ChargingHistory()
        {

        }

        /// <summary>
        /// Thời gian tạo
        /// </summary>
        public string CreateTime { get; set; }

        /// <summary>
        /// Số tiền nạp(vnđ)
        /// </summary>
        public long Amount { get; set; }

        /// <summary>
        /// Serial thẻ
        /// </summary>
        public string Seri { get; set; }

        /// <summary>
        /// Mã thẻ
        /// </summary>
        public string NumberCard { get; set; }

        /// <summary>
        /// Số tiền hiện tại
        /// </summary>
        public long CurrentCash { get; set; }

        /// <summary>
        /// Nhà mạng
        /// </summary>
        public string Telco { get; set; }

        public static byte RegisterType
        {
            get
            {
                return (byte)CustomTypeDefine.ChargingHistory;
            }
        }

        /// <summary>
        /// Writes CreateTime, Amount, Seri, NumberCard, CurrentCash, Telco in that order, and
        /// Desserialize must follow it exactly. None of the four strings may be null.
        /// </summary>
        public static byte[] Serialize(object data)
        {
            var obj = (ChargingHistory)data;
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(obj.CreateTime);
                // Each Int64 takes 8 bytes. Before it, a 19-character ASCII CreateTime takes 1 +
                // 19 = 20 bytes.
                writer.Write(obj.Amount);
                writer.Write(obj.Seri);
                writer.Write(obj.NumberCard);
                writer.Write(obj.CurrentCash);
                writer.Write(obj.Telco);
                byte[] m = stream.ToArray();
                return m;
            }
        }

        /// <summary>
        /// Reads back in Serialize order. A buffer in another layout gives wrong values or
        /// EndOfStreamException.
        /// </summary>
        public static ChargingHistory Desserialize(byte[] data)
        {
            var p = new ChargingHistory();
            using (var stream = new MemoryStream(data))
            using (var reader = new BinaryReader(stream))
            {
                p.CreateTime = reader.ReadString();
                p.Amount = reader.ReadInt64();
                p.Seri = reader.ReadString();
                p.NumberCard = reader.ReadString();
                p.CurrentCash = reader.ReadInt64();
                p.Telco = reader.ReadString();
            }
            return p;
        }
    }
}
