/*
 * Pair of integers, a time and a position, that static methods write as two 32-bit little-endian
 * values and read back in the same order.
 */
using UnityEngine;

namespace GameProtocol.DOG
{
    public class Segment
    {
        public int Time;
        public int Position;

        public Segment() { }
        public static byte RegisterType { get { return (byte)'r'; } }
        public static byte[] Serialize(object data)
        {
            Segment p = (Segment)data;
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                using (System.IO.BinaryWriter w = new System.IO.BinaryWriter(ms))
                {
                    w.Write(p.Time);
                    w.Write(p.Position);
                }
                // The output is always 8 bytes. For example, Time 5 and Position 3 give 05 00 00
                // 00 03 00 00 00.
                return ms.ToArray();
            }
        }
        public static Segment Desserialize(byte[] data)
        {
            Segment seg = new Segment();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(data))
            {
                using (System.IO.BinaryReader r = new System.IO.BinaryReader(ms))
                {
                    // Fewer than 8 bytes of input end in EndOfStreamException, and extra bytes are
                    // ignored.
                    seg.Time = r.ReadInt32();
                    seg.Position = r.ReadInt32();
                }
            }
            return seg;
        }
    }
}
