/*
 * Player profile holding a nickname, a cash balance, an avatar string and a user id, with static
 * methods that turn it into bytes and back. The reader must follow the writer's field order
 * exactly: string, long, string, long. Otherwise every field after the first mismatch is read from
 * the wrong bytes.
 */
using UnityEngine;

namespace GameProtocol.DOG
{
    public class Player 
    {
        public Player(){}
        public string Nickname { get; set; }
        public long Cash { get; set; }
        public string Avatar { get; set; }
        public long UserId { get; set; }

        public static byte RegisterType { get { return (byte)'Q'; } }
        public static byte[] Serialize(object data)
        {
            Player play = (Player)data;
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                using (System.IO.BinaryWriter w = new System.IO.BinaryWriter(ms))
                {
                    // Nickname and Avatar must be non-null, because BinaryWriter.Write throws on
                    // null strings; each string is written with a length prefix. Example: Nickname
                    // "Bo" and Avatar "x" give 3 + 8 + 2 + 8 = 21 bytes.
                    w.Write(play.Nickname);
                    w.Write(play.Cash);
                    w.Write(play.Avatar);
                    w.Write(play.UserId);
                }
                return ms.ToArray();
            }
        }
        public static Player Desserialize(byte[] data)
        {
            Player play = new Player();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(data))
            {
                using (System.IO.BinaryReader r = new System.IO.BinaryReader(ms))
                {
                    // Input shorter than the four fields need ends in EndOfStreamException, and
                    // any extra trailing bytes are ignored.
                    play.Nickname = r.ReadString();
                    play.Cash = r.ReadInt64();
                    play.Avatar = r.ReadString();
                    play.UserId = r.ReadInt64();
                }
            }
            return play;
        }
    }
}
