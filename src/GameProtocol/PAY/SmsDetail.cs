/*
 * Describes an SMS detail made of a telco, a code and a send number, all strings. Serialize writes
 * them as three length-prefixed strings in that order, Desserialize reads them back in the same
 * order, and ToString renders them as quoted JSON-like text. The Sms member of PAY6_Response
 * carries an array of these.
 */
using System.Text;
using System.IO;

namespace GameProtocol.PAY
{

    /// <summary>
    /// Thông chi tiết nhắn tin
    /// </summary>
    public class SmsDetail
    {
        /// <summary>
        /// Thông chi tiết nhắn tin
        /// </summary>
        public SmsDetail()
        {

        }

        /// <summary>
        /// Nhà mạng
        /// </summary>
        public string Telco { get; set; }

        /// <summary>
        /// Mã tin nhắn
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Số nhắn
        /// </summary>
        public string Sendnumber { get; set; }

        /// <summary>
        /// Exposes the byte code taken from CustomTypeDefine.SmsDetail as a static property, so no
        /// instance is needed to read it.
        /// </summary>
        public static byte RegisterType
        {
            get
            {
                return (byte)CustomTypeDefine.SmsDetail;
            }
        }

        /// <summary>
        /// Each string costs its length prefix plus its bytes. For example, Telco "A", Code "B" and
        /// Sendnumber "123" give 2+2+4 = 8 bytes.
        /// </summary>
        public static byte[] Serialize(object data)
        {
            var obj = (SmsDetail)data;
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(obj.Telco);
                writer.Write(obj.Code);
                writer.Write(obj.Sendnumber);
                byte[] m = stream.ToArray();
                return m;
            }
        }


        /// <summary>
        /// The read order Telco, Code, Sendnumber must match Serialize. All three are strings, so a
        /// mismatch would not fail and would silently swap the values.
        /// </summary>
        public static SmsDetail Desserialize(byte[] data)
        {
            var p = new SmsDetail();
            using (var stream = new MemoryStream(data))
            using (var reader = new BinaryReader(stream))
            {
                p.Telco = reader.ReadString();
                p.Code = reader.ReadString();
                p.Sendnumber = reader.ReadString();
            }
            return p;
        }

        /// <summary>
        /// Every value is wrapped in quotes, giving for example {Telco: "A", Code: "B", Sendnumber:
        /// "123"}.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("{");
            builder.AppendFormat("Telco: \"{0}\"", this.Telco).Append(", ");
            builder.AppendFormat("Code: \"{0}\"", this.Code).Append(", ");
            builder.AppendFormat("Sendnumber: \"{0}\"", this.Sendnumber);
            builder.Append("}");
            return builder.ToString();
        }
    }
}
