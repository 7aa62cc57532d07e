/*
 * Holds a player's nickname, cash, avatar and user id, and packs them with the same field order
 * and encoding as SLF_Player but under type code 88. Desserialize must read the fields in the
 * order Serialize wrote them, since the bytes hold no field names.
 */
namespace GameProtocol.SLT
{
    using System.IO;

    public class SLT_Player
    {
        public string Nickname { get; set; }

        public long Cash { get; set; }

        public string Avatar { get; set; }

        public long UserId { get; set; }

        public static byte RegisterType => 88;

        public static byte[] Serialize(object data)
        {
            SLT_Player player = (SLT_Player) data;
            // Disposing the writer first flushes it, and ToArray still returns the bytes after the
            // stream is closed.
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(memoryStream))
                {
                    // Write(string) adds a length prefix, so a null Nickname or Avatar throws
                    // ArgumentNullException and nothing is returned.
                    writer.Write(player.Nickname);
                    writer.Write(player.Cash);
                    writer.Write(player.Avatar);
                    writer.Write(player.UserId);
                }
                return memoryStream.ToArray();
            }
        }

        public static SLT_Player Desserialize(byte[] data)
        {
            SLT_Player player = new SLT_Player();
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
