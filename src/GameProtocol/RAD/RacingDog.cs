/*
 * Packs a racing dog and its segments into bytes and back; Desserialize must read the same fields
 * in the same order and widths that Serialize writes.
 */
using System.IO;

namespace GameProtocol.RAD
{
    //Racing dog: its run as segments and where it stands now
    public class RacingDog
    {
        public byte DogId { get; set; }
        public int Position { get; set; }
        public int CurrentSegment { get; set; }
        public Segment[] Segments { get; set; }

        public static byte RegisterType { get { return 13; } }

        /// <summary>
        /// DogId, Position, CurrentSegment, the segment count, then each segment as Segment writes
        /// it (8 bytes). A null Segments goes as a count of 0.
        /// </summary>
        public static byte[] Serialize(object data)
        {
            // Any object other than a RacingDog makes this cast throw.
            RacingDog obj = (RacingDog)data;
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    // A 13-byte header (1 + 4 + 4 + 4), then 8 bytes per segment, e.g. 2 segments
                    // give 29 bytes.
                    bw.Write(obj.DogId);
                    bw.Write(obj.Position);
                    bw.Write(obj.CurrentSegment);
                    Segment[] segments = obj.Segments ?? new Segment[0];
                    bw.Write(segments.Length);
                    foreach (Segment segment in segments)
                    {
                        // Write(byte[]) adds no length prefix, which is why the reader takes a
                        // fixed 8 bytes per segment.
                        bw.Write(Segment.Serialize(segment));
                    }
                }
                // MemoryStream.ToArray still works after the writer has closed the stream.
                return ms.ToArray();
            }
        }

        public static RacingDog Desserialize(byte[] data)
        {
            RacingDog obj = new RacingDog();
            using (MemoryStream ms = new MemoryStream(data))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    obj.DogId = br.ReadByte();
                    obj.Position = br.ReadInt32();
                    obj.CurrentSegment = br.ReadInt32();
                    // The count comes from the data itself; input that is too short makes the
                    // reads throw EndOfStreamException.
                    obj.Segments = new Segment[br.ReadInt32()];
                    for (int i = 0; i < obj.Segments.Length; i++)
                    {
                        obj.Segments[i] = Segment.Desserialize(br.ReadBytes(8));
                    }
                }
            }
            return obj;
        }
    }
}
