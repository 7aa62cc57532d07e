/*
 * Groups a byte item id with its WinFactor entries and serializes the group by embedding each
 * entry's own WinFactor.Serialize output. Each embedded record is preceded by its byte length, and
 * Desserialize uses that length to cut out the slice it hands to WinFactor.Desserialize.
 */
namespace GameProtocol.SLF
{
    using System.IO;

    public class WinFactorItem
    {
        public byte ItemId { get; set; }

        public global::GameProtocol.SLF.WinFactor[] WinFactors { get; set; }

        public static byte RegisterType => 102;

        public static byte[] Serialize(object data)
        {
            WinFactorItem item = (WinFactorItem) data;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(memoryStream))
                {
                    writer.Write(item.ItemId);
                    // Example with 2 factors: 1 byte ItemId + 4-byte count + 2×(4-byte length +
                    // 5-byte record) = 23 bytes. A null WinFactors array throws here.
                    int length = item.WinFactors.Length;
                    writer.Write(length);
                    foreach (global::GameProtocol.SLF.WinFactor factor in item.WinFactors)
                    {
                        byte[] buffer = global::GameProtocol.SLF.WinFactor.Serialize(factor);
                        writer.Write(buffer.Length);
                        writer.Write(buffer);
                    }
                }
                return memoryStream.ToArray();
            }
        }

        public static WinFactorItem Desserialize(byte[] data)
        {
            WinFactorItem item = new WinFactorItem();
            using (MemoryStream memoryStream = new MemoryStream(data))
            {
                using (BinaryReader reader = new BinaryReader(memoryStream))
                {
                    item.ItemId = reader.ReadByte();
                    int factorCount = reader.ReadInt32();
                    item.WinFactors = new global::GameProtocol.SLF.WinFactor[factorCount];
                    for (int i = 0; i < factorCount; i++)
                    {
                        // ReadBytes returns fewer bytes if the data ends early. In that case
                        // WinFactor.Desserialize throws EndOfStreamException, not this loop.
                        int count = reader.ReadInt32();
                        item.WinFactors[i] = global::GameProtocol.SLF.WinFactor.Desserialize(reader.ReadBytes(count));
                    }
                }
            }
            return item;
        }
    }
}
