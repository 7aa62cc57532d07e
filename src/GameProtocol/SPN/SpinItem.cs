/*
 * Describes one spin entry by index, amount and type byte, and packs it into a fixed 10-byte
 * record: 1 byte Index, 8-byte Amount, 1 byte Type. ToString also gives a text form of the three
 * values.
 */
namespace GameProtocol.SPN
{
    using System;
    using System.IO;
    using System.Text;

    public class SpinItem
    {
        public byte Index { get; set; }

        public long Amount { get; set; }

        public byte Type { get; set; }

        public static byte RegisterType => 105;

        public static byte[] Serialize(object data)
        {
            SpinItem item = (SpinItem) data;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(memoryStream))
                {
                    writer.Write(item.Index);
                    writer.Write(item.Amount);
                    writer.Write(item.Type);
                }
                return memoryStream.ToArray();
            }
        }

        public static SpinItem Desserialize(byte[] data)
        {
            SpinItem item = new SpinItem();
            using (MemoryStream memoryStream = new MemoryStream(data))
            {
                using (BinaryReader reader = new BinaryReader(memoryStream))
                {
                    // Reads the fields in write order. Data under 10 bytes throws
                    // EndOfStreamException, and any trailing bytes are ignored.
                    item.Index = reader.ReadByte();
                    item.Amount = reader.ReadInt64();
                    item.Type = reader.ReadByte();
                }
            }
            return item;
        }

        public override string ToString()
        {
            // For Index 2, Amount 500 and Type 1 this yields {Index: 2,Amount: "500"Type: "1"},
            // with Amount and Type wrapped in quotes.
            return new StringBuilder().Append("{").AppendFormat("Index: {0}", this.Index).Append(",").AppendFormat("Amount: \"{0}\"", this.Amount).AppendFormat("Type: \"{0}\"", this.Type).Append("}").ToString();
        }
    }
}
