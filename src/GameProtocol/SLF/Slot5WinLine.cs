/*
 * Describes one winning line (its index, the cash it paid and an icon byte) and converts it to a
 * fixed 10-byte record: 1 byte Index, 8 bytes WinCash, 1 byte Icon, in that order.
 */
namespace GameProtocol.SLF
{
    using System;
    using System.IO;

    public class Slot5WinLine
    {
        public byte Index { get; set; }

        public long WinCash { get; set; }

        public byte Icon { get; set; }

        public static byte RegisterType => 76;

        public static byte[] Serialize(object data)
        {
            Slot5WinLine line = (Slot5WinLine) data;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(memoryStream))
                {
                    writer.Write(line.Index);
                    writer.Write(line.WinCash);
                    writer.Write(line.Icon);
                }
                return memoryStream.ToArray();
            }
        }

        public static Slot5WinLine Desserialize(byte[] data)
        {
            Slot5WinLine line = new Slot5WinLine();
            using (MemoryStream memoryStream = new MemoryStream(data))
            {
                using (BinaryReader reader = new BinaryReader(memoryStream))
                {
                    // Reads the fields in write order. An array shorter than 10 bytes makes
                    // BinaryReader throw EndOfStreamException, and extra trailing bytes are
                    // ignored.
                    line.Index = reader.ReadByte();
                    line.WinCash = reader.ReadInt64();
                    line.Icon = reader.ReadByte();
                }
            }
            return line;
        }
    }
}
