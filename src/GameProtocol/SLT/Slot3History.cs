/*
 * Records one finished round (session id, blind, a jagged reel grid, a jagged combo grid, winning
 * line indexes, win amount and a time string) and converts it to and from bytes. Both grids are
 * written as a row count, then each row as an Int32 length followed by its bytes, so rows may
 * differ in length. The flat WinLines array is written as an Int32 count followed by its bytes.
 * Unlike Slot5History there is no TotalBet field, so the two byte formats are not interchangeable
 * even though they start the same way. Desserialize also writes the blind and the row count to the
 * Unity log while reading.
 */
namespace GameProtocol.SLT
{
    using System.IO;
    using UnityEngine;

    public class Slot3History
    {
        public long GameSession { get; set; }

        public int Blind { get; set; }

        public byte[][] Slot { get; set; }

        public byte[][] Combo { get; set; }

        public byte[] WinLines { get; set; }

        public long WinCash { get; set; }

        public string CreateTime { get; set; }

        public static byte RegisterType => 115;

        public static byte[] Serialize(object data)
        {
            Slot3History history = (Slot3History) data;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(memoryStream))
                {
                    writer.Write(history.GameSession);
                    writer.Write(history.Blind);
                    // A null Slot, Combo, WinLines or row throws NullReferenceException. An empty
                    // array writes only its 0 count.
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
                    // Combo uses the same row-by-row layout as Slot, so any change to this loop
                    // must be matched in the Combo read loop in Desserialize.
                    int comboCount = history.Combo.Length;
                    writer.Write(comboCount);
                    byte[][] combos = history.Combo;
                    for (int k = 0; k < combos.Length; k++)
                    {
                        int comboLength = combos[k].Length;
                        writer.Write(comboLength);
                        byte[] combo = combos[k];
                        for (int m = 0; m < combo.Length; m++)
                        {
                            writer.Write(combo[m]);
                        }
                    }
                    int winLineCount = history.WinLines.Length;
                    writer.Write(winLineCount);
                    byte[] winLines = history.WinLines;
                    for (int n = 0; n < winLines.Length; n++)
                    {
                        writer.Write(winLines[n]);
                    }
                    // Example for a 3×3 grid, 2 combo rows of 3 bytes and 1 win line: 8 + 4 + 4 +
                    // 3×(4+3) + 4 + 2×(4+3) + 4 + 1 + 8 = 68 bytes, followed by the
                    // length-prefixed CreateTime.
                    writer.Write(history.WinCash);
                    writer.Write(history.CreateTime);
                }
                return memoryStream.ToArray();
            }
        }

        public static Slot3History Desserialize(byte[] data)
        {
            Slot3History history = new Slot3History();
            using (MemoryStream memoryStream = new MemoryStream(data))
            {
                using (BinaryReader reader = new BinaryReader(memoryStream))
                {
                    history.GameSession = reader.ReadInt64();
                    history.Blind = reader.ReadInt32();
                    // Debug.Log comes from UnityEngine, so this decoder depends on that assembly
                    // and writes two log lines for every record it decodes.
                    Debug.Log("Blind: " + history.Blind);
                    // Counts are read from the data unchecked. A negative count makes allocation
                    // throw OverflowException, and data that ends early makes BinaryReader throw
                    // EndOfStreamException.
                    int slotCount = reader.ReadInt32();
                    Debug.Log("len_slot: " + slotCount);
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
                    int comboCount = reader.ReadInt32();
                    history.Combo = new byte[comboCount][];
                    for (int j = 0; j < comboCount; j++)
                    {
                        int comboLength = reader.ReadInt32();
                        history.Combo[j] = new byte[comboLength];
                        for (int m = 0; m < comboLength; m++)
                        {
                            history.Combo[j][m] = reader.ReadByte();
                        }
                    }
                    int winLineCount = reader.ReadInt32();
                    history.WinLines = new byte[winLineCount];
                    for (int n = 0; n < winLineCount; n++)
                    {
                        history.WinLines[n] = reader.ReadByte();
                    }
                    history.WinCash = reader.ReadInt64();
                    history.CreateTime = reader.ReadString();
                }
            }
            return history;
        }
    }
}
