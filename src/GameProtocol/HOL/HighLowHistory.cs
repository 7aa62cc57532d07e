/*
 * Record of one high-low round: session id, blind, the cards dealt, cash won and creation time.
 * Serialize writes these as a long, a long, a count-prefixed byte list, a long and a string.
 * Desserialize must read them in exactly that order, so any change to one method must be made in
 * the other.
 */
namespace GameProtocol.HOL
{
    using UnityEngine;

    public class HighLowHistory
    {
        public HighLowHistory() { }

        public long GameSession { get; set; }

        public long Blind { get; set; }

        public byte[] Cards { get; set; }

        public long WinCash { get; set; }

        public string CreateTime { get; set; }

        public static byte RegisterType { get { return (byte)'l'; } }

        public static byte[] Serialize(object data)
        {
            HighLowHistory img = (HighLowHistory)data;
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                using (System.IO.BinaryWriter w = new System.IO.BinaryWriter(ms))
                {
                    w.Write(img.GameSession);
                    w.Write(img.Blind);
                    // Cards and CreateTime must be non-null. An empty Cards array writes only the
                    // count 0.
                    int count = img.Cards.Length;
                    w.Write(count);
                    foreach (byte card in img.Cards)
                    {
                        w.Write(card);
                    }
                    w.Write(img.WinCash);
                    w.Write(img.CreateTime);
                }
                // Example: two cards and CreateTime "ab" give 8 + 8 + 4 + 2 + 8 + 3 = 33 bytes.
                return ms.ToArray();
            }
        }

        public static HighLowHistory Desserialize(byte[] data)
        {
            HighLowHistory img = new HighLowHistory();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(data))
            {
                using (System.IO.BinaryReader r = new System.IO.BinaryReader(ms))
                {
                    img.GameSession = r.ReadInt64();
                    img.Blind = r.ReadInt64();
                    // A negative count makes the array allocation throw, and too few remaining
                    // bytes end in EndOfStreamException.
                    int count = r.ReadInt32();
                    img.Cards = new byte[count];
                    for (int i = 0; i < count; i++)
                    {
                        img.Cards[i] = r.ReadByte();
                    }
                    img.WinCash = r.ReadInt64();
                    img.CreateTime = r.ReadString();
                }
            }
            return img;
        }
    }
}
