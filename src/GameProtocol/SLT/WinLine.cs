/*
 * Describes one winning line by its byte index and the cash it paid, packed as a fixed 9-byte
 * record: 1 byte Index, then 8-byte WinCash. SLT2_Response carries an array of these.
 */
namespace GameProtocol.SLT
{
    using System;
    using System.IO;

    public class WinLine
    {
        public byte Index { get; set; }

        public long WinCash { get; set; }

        public static byte RegisterType => 87;

        public static byte[] Serialize(object data)
        {
            WinLine line = (WinLine) data;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(memoryStream))
                {
                    writer.Write(line.Index);
                    writer.Write(line.WinCash);
                }
                return memoryStream.ToArray();
            }
        }

        public static WinLine Desserialize(byte[] data)
        {
            WinLine line = new WinLine();
            using (MemoryStream memoryStream = new MemoryStream(data))
            {
                using (BinaryReader reader = new BinaryReader(memoryStream))
                {
                    // Reads the fields in write order. Fewer than 9 bytes throws
                    // EndOfStreamException, and extra bytes are ignored.
                    line.Index = reader.ReadByte();
                    line.WinCash = reader.ReadInt64();
                }
            }
            return line;
        }
    }
}
