/*
 * Exchangeable item record (id, name and price), which COU0_Response sends as an array. It has a
 * fixed type code, a BinaryWriter/BinaryReader byte conversion pair and a JSON-like ToString.
 */
using GameProtocol.Protocol;
using System.IO;
using System.Text;
using System.Linq;

namespace GameProtocol.COU
{
    public class ItemCashout
    {
        public ItemCashout()
        {

        }



        public string ItemId { get; set; }



        public string ItemName { get; set; }



        public long Price { get; set; }



        public static byte RegisterType
        {
            get { return 73; }
        }

        /// <summary>
        /// ItemId and ItemName go out as length-prefixed strings, both required to be non-null,
        /// followed by Price. Example: ItemId "a" and ItemName "bc" take 2 + 3 bytes before the
        /// Price bytes.
        /// </summary>
        public static byte[] Serialize(object data)
        {
            ItemCashout item = (ItemCashout)data;
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    bw.Write(item.ItemId);
                    bw.Write(item.ItemName);
                    bw.Write(item.Price);
                }
                return ms.ToArray();
            }
        }

        public static ItemCashout Desserialize(byte[] data)
        {
            ItemCashout result = new ItemCashout();
            using (MemoryStream ms = new MemoryStream(data))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    result.ItemId = br.ReadString();
                    result.ItemName = br.ReadString();
                    result.Price = br.ReadInt32();
                }
            }
            return result;
        }



        /// <summary>
        /// Strings are quoted as they are, with no escaping, and Price is printed unquoted; a null
        /// name or id appears as empty quotes.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("{");
            sb.AppendFormat("ItemId: \"{0}\"", ItemId).Append(", ");
            sb.AppendFormat("ItemName: \"{0}\"", ItemName).Append(", ");
            sb.AppendFormat("Price: {0}", Price);
            sb.Append("}");
            return sb.ToString();
        }
    }
}
