/*
 * Turns one honour-board row into bytes and back. Desserialize reads the fields in the same order
 * Serialize writes them, so the two methods must change together.
 */
namespace GameProtocol.SLT
{
    using System.IO;

    /// <summary>
    /// One row of a game's honour board (SLT4_Response.Tops): who won how much, at which stake.
    /// </summary>
    public class TopGame
    {
        public string Nickname { get; set; }

        public long Blind { get; set; }

        public long WinCash { get; set; }

        public string Description { get; set; }

        public string CreateTime { get; set; }

        public static byte RegisterType => 116;

        /// <summary>
        /// Fields in declaration order; null strings go as empty.
        /// </summary>
        public static byte[] Serialize(object data)
        {
            // Any object other than a TopGame makes this cast throw.
            TopGame top = (TopGame) data;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(memoryStream))
                {
                    // BinaryWriter.Write(string) throws on null and writes a length prefix before
                    // the UTF-8 bytes, e.g. "Ann" takes 1 + 3 bytes.
                    writer.Write(top.Nickname ?? string.Empty);
                    // Each long takes 8 bytes.
                    writer.Write(top.Blind);
                    writer.Write(top.WinCash);
                    writer.Write(top.Description ?? string.Empty);
                    writer.Write(top.CreateTime ?? string.Empty);
                }
                return memoryStream.ToArray();
            }
        }

        public static TopGame Desserialize(byte[] data)
        {
            TopGame top = new TopGame();
            using (MemoryStream memoryStream = new MemoryStream(data))
            {
                using (BinaryReader reader = new BinaryReader(memoryStream))
                {
                    // A null written as empty comes back as "", not null.
                    top.Nickname = reader.ReadString();
                    top.Blind = reader.ReadInt64();
                    top.WinCash = reader.ReadInt64();
                    top.Description = reader.ReadString();
                    top.CreateTime = reader.ReadString();
                }
            }
            return top;
        }
    }
}
