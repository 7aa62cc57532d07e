using System.IO;

namespace GameProtocol.PAY
{
    /// <summary>
    /// Nhà mạng và các mệnh giá thẻ của nó
    /// </summary>
    public class TelcoDetail
    {
        public TelcoDetail()
        {
        }

        public string TelcoId { get; set; }

        public string TelcoName { get; set; }

        /// <summary>
        /// Mệnh giá thẻ, in the order the dropdowns list them.
        /// </summary>
        public int[] Items { get; set; }

        public static byte RegisterType
        {
            get
            {
                return (byte)'T';
            }
        }

        /// <summary>
        /// Writes TelcoId, TelcoName, an Int32 count, then each item; null strings go as empty.
        /// </summary>
        public static byte[] Serialize(object data)
        {
            var obj = (TelcoDetail)data;
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(obj.TelcoId ?? string.Empty);
                writer.Write(obj.TelcoName ?? string.Empty);
                var items = obj.Items ?? new int[0];
                writer.Write(items.Length);
                foreach (var item in items)
                {
                    writer.Write(item);
                }
                return stream.ToArray();
            }
        }

        public static TelcoDetail Desserialize(byte[] data)
        {
            var obj = new TelcoDetail();
            using (var stream = new MemoryStream(data))
            using (var reader = new BinaryReader(stream))
            {
                obj.TelcoId = reader.ReadString();
                obj.TelcoName = reader.ReadString();
                obj.Items = new int[reader.ReadInt32()];
                for (int i = 0; i < obj.Items.Length; i++)
                {
                    obj.Items[i] = reader.ReadInt32();
                }
            }
            return obj;
        }
    }

    /// <summary>
    /// Payment tabs, as the server lists them in PAY0_Response.Cates.
    /// </summary>
    public enum CategoryPayment : byte
    {
        PAYMENT_BANK_TELCO = 1,
        PAYMENT_SMS = 2,
        PAYMENT_GIFTCODE = 3,
        PAYMENT_IAP_GOOGLE = 4,
        PAYMENT_IAP_APPLE = 5
    }
}
