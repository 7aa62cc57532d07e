/*
 * Pairs an item count with a float multiplier and packs them into a fixed 5-byte record: 1 byte
 * ItemCount, then the 4-byte single-precision Factor. WinFactorItem nests these records inside its
 * own bytes.
 */
namespace GameProtocol.SLF
{
    using System.IO;

    public class WinFactor
    {
        public byte ItemCount { get; set; }

        public float Factor { get; set; }

        public static byte RegisterType => 119;

        public static byte[] Serialize(object data)
        {
            WinFactor factor = (WinFactor) data;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(memoryStream))
                {
                    writer.Write(factor.ItemCount);
                    writer.Write(factor.Factor);
                }
                return memoryStream.ToArray();
            }
        }

        public static WinFactor Desserialize(byte[] data)
        {
            WinFactor factor = new WinFactor();
            using (MemoryStream memoryStream = new MemoryStream(data))
            {
                using (BinaryReader reader = new BinaryReader(memoryStream))
                {
                    factor.ItemCount = reader.ReadByte();
                    // ReadSingle reads back the exact bit pattern that was written, so the float
                    // round-trips without rounding.
                    factor.Factor = reader.ReadSingle();
                }
            }
            return factor;
        }
    }
}
