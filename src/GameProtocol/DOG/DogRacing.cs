/*
 * Carries one dog's race state in a fixed binary layout. Serialize writes the fields, then a
 * counted run of segments, and Desserialize reads them back in the same order. A change to either
 * method must be mirrored in the other, or the fields after the change are read from the wrong
 * bytes.
 */
namespace GameProtocol.DOG
{
    /// <summary>
    /// One dog of a new race (DOG4_Push.DogRacings), like RAD.RacingDog with DOG's Segment.
    /// </summary>
    public class DogRacing
    {
        public DogRacing() { }

        public byte DogId { get; set; }
        public int Position { get; set; }
        public int CurrentSegment { get; set; }
        public Segment[] Segments { get; set; }

        /// <summary>
        /// 'D' must differ from every other RegisterType in the protocol, such as
        /// DogRacingHistoryByUser's 'U', Announce's 'A' and TelcoDetail's 'T'.
        /// </summary>
        public static byte RegisterType { get { return (byte)'D'; } }
        /// <summary>
        /// DogId, Position, CurrentSegment, an Int32 count, then 8 bytes per segment.
        /// </summary>
        public static byte[] Serialize(object data)
        {
            DogRacing p = (DogRacing)data;
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                using (System.IO.BinaryWriter w = new System.IO.BinaryWriter(ms))
                {
                    w.Write(p.DogId);
                    w.Write(p.Position);
                    w.Write(p.CurrentSegment);
                    // A null Segments array is written as a zero count, so it reads back as an
                    // empty array, not null.
                    Segment[] segments = p.Segments ?? new Segment[0];
                    w.Write(segments.Length);
                    foreach (Segment segment in segments)
                    {
                        // Each segment's bytes go out raw, with no length of their own, so the
                        // reader depends on every segment being exactly 8 bytes.
                        w.Write(Segment.Serialize(segment));
                    }
                }
                return ms.ToArray();
            }
        }
        public static DogRacing Desserialize(byte[] data)
        {
            DogRacing p = new DogRacing();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(data))
            {
                using (System.IO.BinaryReader r = new System.IO.BinaryReader(ms))
                {
                    p.DogId = r.ReadByte();
                    p.Position = r.ReadInt32();
                    p.CurrentSegment = r.ReadInt32();
                    p.Segments = new Segment[r.ReadInt32()];
                    for (int i = 0; i < p.Segments.Length; i++)
                    {
                        // The header is 1 byte of DogId plus three Int32s, 13 bytes in all. With 3
                        // segments, 24 more bytes follow, for 37 bytes in total.
                        p.Segments[i] = Segment.Desserialize(r.ReadBytes(8));
                    }
                }
            }
            return p;
        }
    }
}
