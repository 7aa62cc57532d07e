/*
 * Holds one exchange history entry (item id, price, time, serial, card number and status), which
 * COU2_Response sends as an array. It converts to and from bytes with BinaryWriter and
 * BinaryReader, using a fixed type code, and formats itself as JSON-like text.
 */
using GameProtocol.Protocol;
using System.IO;
using System.Text;
using System.Linq;

namespace GameProtocol.COU
{
    public class CashoutHistory
    {
        public CashoutHistory()
        {

        }



        public string ItemId { get; set; }



        public long Price { get; set; }



        public string TimeCashout { get; set; }



        public string Seri { get; set; }



        public string NumberCard { get; set; }



        public string Status { get; set; }



        /// <summary>
        /// Fixed type code returned on every call.
        /// </summary>
        public static byte RegisterType
        {
            get { return 72; }
        }

        /// <summary>
        /// Writes ItemId, Price, TimeCashout, Seri, NumberCard and Status in that order: five
        /// length-prefixed strings and one 8-byte Price. Every string must be non-null, because
        /// Write(string) throws on null.
        /// </summary>
        public static byte[] Serialize(object data)
        {
            CashoutHistory item = (CashoutHistory)data;
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    bw.Write(item.ItemId);
                    bw.Write(item.Price);
                    bw.Write(item.TimeCashout);
                    bw.Write(item.Seri);
                    bw.Write(item.NumberCard);
                    bw.Write(item.Status);
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Reads in the exact write order; Price is read as Int64 to match its 8 written bytes,
        /// which keeps the following strings aligned.
        /// </summary>
        public static CashoutHistory Desserialize(byte[] data)
        {
            CashoutHistory result = new CashoutHistory();
            using (MemoryStream ms = new MemoryStream(data))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    result.ItemId = br.ReadString();
                    result.Price = br.ReadInt64();
                    result.TimeCashout = br.ReadString();
                    result.Seri = br.ReadString();
                    result.NumberCard = br.ReadString();
                    result.Status = br.ReadString();
                }
            }
            return result;
        }



        /// <summary>
        /// Builds JSON-like text: string fields are wrapped in quotes as they are, with no
        /// escaping, and Price is printed bare. A null string prints as empty quotes, because
        /// AppendFormat renders null as empty.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("{");
            sb.AppendFormat("ItemId: \"{0}\"", ItemId).Append(", ");
            sb.AppendFormat("Price: {0}", Price).Append(", ");
            sb.AppendFormat("TimeCashout: \"{0}\"", TimeCashout).Append(", ");
            sb.AppendFormat("Seri: \"{0}\"", Seri).Append(", ");
            sb.AppendFormat("NumberCard: \"{0}\"", NumberCard).Append(", ");
            sb.AppendFormat("Status: \"{0}\"", Status);
            sb.Append("}");
            return sb.ToString();
        }
    }
}
