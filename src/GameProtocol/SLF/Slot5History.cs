/*
 * Records one finished round (session id, blind, a reel grid, winning line indexes, win, total bet
 * and a time string) and packs it into bytes. Serialize writes each array as an Int32 count
 * followed by its bytes. The jagged grid is written as a row count, then each row as its own
 * length followed by its bytes, so rows of different lengths survive. Desserialize reads the same
 * sequence back in the same order.
 */
namespace GameProtocol.SLF
{
    using System.IO;

    public class Slot5History
    {
        public long GameSession { get; set; }

        public int Blind { get; set; }

        public byte[][] Slot { get; set; }

        public byte[] WinLines { get; set; }

        public long WinCash { get; set; }

        public long TotalBet { get; set; }

        public string CreateTime { get; set; }

        public static byte RegisterType => 70;

        public static byte[] Serialize(object data)
        {
            Slot5History history = (Slot5History) data;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(memoryStream))
                {
                    writer.Write(history.GameSession);
                    writer.Write(history.Blind);
                    // A null Slot, WinLines or row throws NullReferenceException here. An empty
                    // array is fine and writes just a 0 count.
                    int slotCount = history.Slot.Length;
                    writer.Write(slotCount);
                    byte[][] slots = history.Slot;
                    for (int i = 0; i < slots.Length; i++)
                    {
                        int rowLength = slots[i].Length;
                        writer.Write(rowLength);
                        byte[] row = slots[i];
                        for (int j = 0; j < row.Length; j++)
                        {
                            writer.Write(row[j]);
                        }
                    }
                    int winLineCount = history.WinLines.Length;
                    writer.Write(winLineCount);
                    byte[] winLines = history.WinLines;
                    for (int k = 0; k < winLines.Length; k++)
                    {
                        writer.Write(winLines[k]);
                    }
                    // Example for a 3-row grid of 5 bytes per row and 2 win lines: 8 (session) + 4
                    // (blind) + 4 + 3×(4+5) + 4 + 2 + 8 + 8 = 65 bytes, followed by the
                    // length-prefixed CreateTime.
                    writer.Write(history.WinCash);
                    writer.Write(history.TotalBet);
                    writer.Write(history.CreateTime);
                }
                return memoryStream.ToArray();
            }
        }

        public static Slot5History Desserialize(byte[] data)
        {
            Slot5History history = new Slot5History();
            using (MemoryStream memoryStream = new MemoryStream(data))
            {
                using (BinaryReader reader = new BinaryReader(memoryStream))
                {
                    history.GameSession = reader.ReadInt64();
                    history.Blind = reader.ReadInt32();
                    // Counts come straight from the data: a negative count makes the array
                    // allocation throw OverflowException, and bytes that end early make
                    // BinaryReader throw EndOfStreamException.
                    int slotCount = reader.ReadInt32();
                    history.Slot = new byte[slotCount][];
                    for (int i = 0; i < slotCount; i++)
                    {
                        int rowLength = reader.ReadInt32();
                        history.Slot[i] = new byte[rowLength];
                        for (int k = 0; k < rowLength; k++)
                        {
                            history.Slot[i][k] = reader.ReadByte();
                        }
                    }
                    int winLineCount = reader.ReadInt32();
                    history.WinLines = new byte[winLineCount];
                    for (int j = 0; j < winLineCount; j++)
                    {
                        history.WinLines[j] = reader.ReadByte();
                    }
                    history.WinCash = reader.ReadInt64();
                    history.TotalBet = reader.ReadInt64();
                    history.CreateTime = reader.ReadString();
                }
            }
            return history;
        }
    }
}
