/*
 * Gift card record with a long id and a string price, which COU4_Response sends as a list. It has
 * a fixed type code and a matching Serialize/Desserialize byte pair.
 */
using GameProtocol.Protocol;
using System.IO;
using System.Linq;

namespace GameProtocol.COU
{
    public class GiftCard
    {
        public GiftCard()
        {

        }



        public string Price { get; set; }
        public long GiftCard_ID { get; set; }
        public static byte RegisterType
        {
            get { return 18; }
        }

        /// <summary>
        /// The id goes out first as 8 bytes, then Price as a length-prefixed string, the reverse of
        /// the property order. Desserialize must therefore read the Int64 before the string. Price
        /// must be non-null.
        /// </summary>
        public static byte[] Serialize(object data)
        {
            GiftCard item = (GiftCard)data;
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    bw.Write(item.GiftCard_ID);
                    bw.Write(item.Price);
                }
                return ms.ToArray();
            }
        }

        public static GiftCard Desserialize(byte[] data)
        {
            GiftCard result = new GiftCard();
            using (MemoryStream ms = new MemoryStream(data))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    result.GiftCard_ID = br.ReadInt64();
                    result.Price = br.ReadString();
                }
            }
            return result;
        }
    }
}
