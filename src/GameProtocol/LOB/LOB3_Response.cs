/*
 * LOB3 response that returns an array of top tables, each with an id, a blind, a viewer count and
 * its players. TopTable and Player each pair a static byte code with Serialize and Deserialize
 * methods that turn an instance into a byte array and back. TopTable embeds each player's bytes as
 * a length-prefixed block, so Deserialize must read fields in exactly the order Serialize writes
 * them. Deserialize checks each count against the bytes left in the stream and throws
 * EndOfStreamException on a negative or too-large value.
 */
using Photon.SocketServer;
using GameProtocol.Protocol;
using System.Collections.Generic;
using System.Linq;
using Photon.SocketServer.Rpc;

namespace GameProtocol.LOB
{
    public class LOB3_Response : ResponseBase
    {
        public LOB3_Response()
        {
            CodeRun = "LOB3";
        }

        public LOB3_Response(Dictionary<byte, object> data)
            : base(data)
        {
            CodeRun = "LOB3";
        }

        [DataMember(Code = 26, IsOptional = false)]
        public TopTable[] TopTables { get; set; }
    }

    public class TopTable
    {
        public int TableId { get; set; }
        public int Blind { get; set; }
        public int TotalViewers { get; set; }
        public Player[] Players { get; set; }

        /// <summary>
        /// Returns the byte of the character 'z' (122); Player uses 'P', so the two codes differ.
        /// </summary>
        public static byte GetByteRegister()
        {
            return (byte)'z';
        }

        /// <summary>
        /// Layout: TableId, Blind and TotalViewers as 4-byte ints, then the player count, then for
        /// each player a 4-byte length followed by the Player.Serialize bytes. Players must be
        /// non-null. Example: one player "ab" with Elo 1500 gives 16 + 4 + 7 = 27 bytes.
        /// </summary>
        public static byte[] Serialize(object obj)
        {
            var instance = (TopTable)obj;

            using (var stream = new System.IO.MemoryStream())
            {
                using (var writer = new System.IO.BinaryWriter(stream))
                {
                    writer.Write(instance.TableId);
                    writer.Write(instance.Blind);
                    writer.Write(instance.TotalViewers);
                    writer.Write(instance.Players.Length);

                    for (int i = 0; i < instance.Players.Length; i++)
                    {
                        var players = Player.Serialize(instance.Players[i]);
                        writer.Write(players.Length);
                        writer.Write(players);
                    }
                }
                // ToArray runs after the writer is disposed, which flushes it into the stream;
                // MemoryStream.ToArray still works on a closed stream.
                return stream.ToArray();
            }
        }

        public static object Deserialize(byte[] bytes)
        {
            var result = new TopTable();
            using (var stream = new System.IO.MemoryStream(bytes))
            {
                using (var reader = new System.IO.BinaryReader(stream))
                {
                    result.TableId = reader.ReadInt32();
                    result.Blind = reader.ReadInt32();
                    result.TotalViewers = reader.ReadInt32();

                    var sizePlayers = reader.ReadInt32();
                    // Each player needs at least its 4-byte length prefix, so the count cannot
                    // exceed the remaining bytes divided by 4. In the 27-byte example, 11 bytes
                    // remain after the header, which allows at most 2.
                    if (sizePlayers < 0 || sizePlayers > (stream.Length - stream.Position) / sizeof(int))
                    {
                        throw new System.IO.EndOfStreamException();
                    }
                    result.Players = new Player[sizePlayers];
                    for (int i = 0; i < sizePlayers; i++)
                    {
                        var sizePlayer = reader.ReadInt32();
                        // A player block cannot be longer than what is left in the buffer; this
                        // stops ReadBytes from handing a short array to Player.Deserialize.
                        if (sizePlayer < 0 || sizePlayer > stream.Length - stream.Position)
                        {
                            throw new System.IO.EndOfStreamException();
                        }
                        var bytesPlayer = reader.ReadBytes(sizePlayer);
                        result.Players[i] = (Player)Player.Deserialize(bytesPlayer);
                    }
                }
            }

            return result;
        }

        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("{TableId: \"").Append(TableId).Append("\", ");
            sb.Append("Blind: \"").Append(Blind).Append("\", ");
            sb.Append("TotalViewers: \"").Append(TotalViewers).Append("\", ");
            // Players must be non-null here; the players' texts are joined with commas inside one
            // quoted field.
            sb.Append("Players: \"").Append(string.Join(",", Players.Select(s => s.ToString()).ToArray())).Append("\"}");
            return sb.ToString();
        }
    }

    public class Player
    {
        public Player()
        {
        }

        public string Username { get; set; }
        public int Elo { get; set; }

        public static byte GetByteRegister()
        {
            return (byte)'P';
        }

        /// <summary>
        /// Writes Username in BinaryWriter's length-prefixed UTF-8 form and Elo as 4 bytes, so "ab"
        /// and 1500 give 1 + 2 + 4 = 7 bytes. A null Username throws ArgumentNullException.
        /// </summary>
        public static byte[] Serialize(object obj)
        {
            Player instance = (Player)obj;

            using (var stream = new System.IO.MemoryStream())
            {
                using (var writer = new System.IO.BinaryWriter(stream))
                {
                    writer.Write(instance.Username);
                    writer.Write(instance.Elo);
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Reads the fields in the same order Serialize wrote them; any trailing bytes are ignored.
        /// </summary>
        public static object Deserialize(byte[] bytes)
        {
            var result = new Player();
            using (var stream = new System.IO.MemoryStream(bytes))
            {
                using (var reader = new System.IO.BinaryReader(stream))
                {
                    result.Username = reader.ReadString();
                    result.Elo = reader.ReadInt32();
                }
            }

            return result;
        }

        /// <summary>
        /// For "ab" and 1500 this yields {Username: "ab", Elo: "1500", "}.
        /// </summary>
        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("{Username: \"").Append(Username).Append("\", ");
            sb.Append("Elo: \"").Append(Elo).Append("\", ");
            sb.Append("\"}");

            return sb.ToString();
        }
    }
}
