/*
 * Holds one player's nickname, cash, avatar and user id, and converts them to and from a byte
 * array with BinaryWriter and BinaryReader. Serialize and Desserialize must keep the same field
 * order, since the bytes carry no names or tags.
 */
namespace GameProtocol.SLF
{
    using System.IO;

    public class SLF_Player
    {
        public string Nickname { get; set; }

        public long Cash { get; set; }

        public string Avatar { get; set; }

        public long UserId { get; set; }

        public static byte RegisterType => 74;

        public static byte[] Serialize(object data)
        {
            SLF_Player player = (SLF_Player) data;
            // The writer is disposed before ToArray, which flushes it, and MemoryStream.ToArray
            // still returns the bytes after the stream is closed.
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(memoryStream))
                {
                    // Strings are written with a length prefix, so a null Nickname or Avatar
                    // throws ArgumentNullException. The two longs take 8 bytes each.
                    writer.Write(player.Nickname);
                    writer.Write(player.Cash);
                    writer.Write(player.Avatar);
                    writer.Write(player.UserId);
                }
                return memoryStream.ToArray();
            }
        }

        public static SLF_Player Desserialize(byte[] data)
        {
            SLF_Player player = new SLF_Player();
            using (MemoryStream memoryStream = new MemoryStream(data))
            {
                using (BinaryReader reader = new BinaryReader(memoryStream))
                {
                    player.Nickname = reader.ReadString();
                    player.Cash = reader.ReadInt64();
                    player.Avatar = reader.ReadString();
                    player.UserId = reader.ReadInt64();
                }
            }
            return player;
        }
    }
}
