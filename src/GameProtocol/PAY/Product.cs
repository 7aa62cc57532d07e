/*
 * Describes a package entry (id, price text, cash amount, rate) with a fixed binary layout and a
 * JSON-like ToString. Serialize and Desserialize must keep the same field order.
 */
using System.IO;
using System.Text;

namespace GameProtocol.PAY
{
    /// <summary>
    /// PAY1_Response sends an array of these in its Products member.
    /// </summary>
    public class Product
    {
        public Product()
        {

        }

        /// <summary>
        /// Price is kept as a string, while Cash is a 64-bit number.
        /// </summary>
        public string PakageId { get; set; }
        /// <summary>
        /// Giá
        /// </summary>
        public string Price { get; set; }
        public long Cash { get; set; }
        public float Rate { get; set; }


        public static byte RegisterType
        {
            get
            {
                return (byte)CustomTypeDefine.Product;
            }
        }

        /// <summary>
        /// Layout is PakageId and Price as length-prefixed strings, then Cash in 8 bytes and Rate
        /// in 4. With PakageId "p1" and Price "10000" the result is 3+6+8+4 = 21 bytes.
        /// </summary>
        public static byte[] Serialize(object data)
        {
            var obj = (Product)data;
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(obj.PakageId);
                writer.Write(obj.Price);
                writer.Write(obj.Cash);
                writer.Write(obj.Rate);
                byte[] m = stream.ToArray();
                return m;
            }
        }
        /// <summary>
        /// ReadInt64 and ReadSingle must stay in step with the writer's long and float, or every
        /// later field is misread.
        /// </summary>
        public static Product Desserialize(byte[] data)
        {
            var p = new Product();
            using (var stream = new MemoryStream(data))
            using (var reader = new BinaryReader(stream))
            {
                p.PakageId = reader.ReadString();
                p.Price = reader.ReadString();
                p.Cash = reader.ReadInt64();
                p.Rate = reader.ReadSingle();
            }
            return p;
        }

        /// <summary>
        /// Builds text such as {PakageId: "p1", Price: "10000", Cash: 500, Rate: 1.5}. AppendFormat
        /// without a provider formats Rate using the current culture, so the decimal separator can
        /// vary.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("{");
            builder.AppendFormat("PakageId: \"{0}\"", this.PakageId).Append(", ");
            builder.AppendFormat("Price: \"{0}\"", this.Price).Append(", ");
            builder.AppendFormat("Cash: {0}", this.Cash).Append(", ");
            builder.AppendFormat("Rate: {0}", this.Rate);
            builder.Append("}");
            return builder.ToString();
        }
    }
}
