/*
 * Describes an SMS top-up package: the same id, price, cash and rate fields as Product plus a
 * variable-length list of telco names. The list is written as a count followed by the strings, so
 * the reader can size its array before reading. ToString renders everything as JSON-like text,
 * with the telcos as a quoted array. PAY6_Response sends these in SmsPackages.
 */
using System.Text;
using System.IO;

namespace GameProtocol.PAY
{

    /// <summary>
    /// Package nạp SMS
    /// </summary>
    public class SmsPackage
    {
        /// <summary>
        /// Package nạp SMS
        /// </summary>
        public SmsPackage()
        {

        }

        /// <summary>
        /// PakageId, Price, Cash and Rate use the same types and wire order as in Product.
        /// </summary>
        public string PakageId { get; set; }

        /// <summary>
        /// Giá
        /// </summary>
        public string Price { get; set; }

        /// <summary>
        /// Tiền trong game
        /// </summary>
        public long Cash { get; set; }

        /// <summary>
        /// Rate đổi
        /// </summary>
        public float Rate { get; set; }

        /// <summary>
        /// Nhà mạng
        /// </summary>

        public string[] Telcos { get; set; }

        public static byte RegisterType
        {
            get
            {
                return (byte)CustomTypeDefine.SmsPackage;
            }
        }

        /// <summary>
        /// After the four fixed fields the telco list follows. The count comes first so
        /// Desserialize can allocate the array before reading the names.
        /// </summary>
        public static byte[] Serialize(object data)
        {
            var obj = (SmsPackage)data;
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(obj.PakageId);
                writer.Write(obj.Price);
                writer.Write(obj.Cash);
                writer.Write(obj.Rate);
                // Two one-character telcos add 4 bytes of count plus 2+2 bytes of strings, so 8
                // bytes in total.
                var numOfItems = obj.Telcos.Length;
                writer.Write(numOfItems);
                foreach (var item in obj.Telcos)
                {
                    writer.Write(item);
                }
                byte[] m = stream.ToArray();
                return m;
            }
        }
        public static SmsPackage Desserialize(byte[] data)
        {
            var p = new SmsPackage();
            using (var stream = new MemoryStream(data))
            using (var reader = new BinaryReader(stream))
            {
                p.PakageId = reader.ReadString();
                p.Price = reader.ReadString();
                p.Cash = reader.ReadInt64();
                p.Rate = reader.ReadSingle();
                // The 4-byte count read here sizes the array, and a count of 0 leaves Telcos as an
                // empty array rather than null.
                var numOfItems = reader.ReadInt32();
                p.Telcos = new string[numOfItems];
                for (int i = 0; i < numOfItems; i++)
                {
                    p.Telcos[i] = reader.ReadString();
                }

            }
            return p;
        }



        /// <summary>
        /// The output has the form {PakageId: "p1", Price: "10000", Cash: 500, Rate: 1.5,
        /// Telcos:["A", "B"]}.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("{");
            builder.AppendFormat("PakageId: \"{0}\"", this.PakageId).Append(", ");
            builder.AppendFormat("Price: \"{0}\"", this.Price).Append(", ");
            builder.AppendFormat("Cash: {0}", this.Cash).Append(", ");
            builder.AppendFormat("Rate: {0}", this.Rate).Append(", ");

            // The separator check leaves the comma off the last name, so ["A","B"] prints as "A",
            // "B". With an empty array the loop never runs and the output is Telcos:[].
            builder.Append("Telcos:[");
            for (int i = 0; i < this.Telcos.Length; i++)
            {
                if (i != this.Telcos.Length - 1)
                {
                    builder.AppendFormat("\"{0}\"", this.Telcos[i]).Append(", ");
                }
                else
                {
                    builder.AppendFormat("\"{0}\"", this.Telcos[i]);
                }
            }
            builder.Append("]");
            builder.Append("}");
            return builder.ToString();
        }
    }
}
