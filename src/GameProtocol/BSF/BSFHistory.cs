/*
 * Five data records are each turned into a flat byte array and back with BinaryWriter and
 * BinaryReader. Each class does this through a static Serialize(object) and Desserialize(byte[])
 * pair, and each has a fixed byte RegisterType code. No field names, tags or markers go into the
 * bytes. Each Desserialize reads the fields in exactly the order and width its Serialize writes
 * them, so the two methods must be changed together. Arrays are written as an Int32 count followed
 * by the elements. SlotPayCash nests PayCash records by writing each one's bytes behind its own
 * Int32 length, then handing exactly that many bytes back to PayCash.Desserialize.
 */
using GameProtocol.Protocol;
using System.IO;
using System.Linq;

namespace GameProtocol.BSF
{
    /// <summary>
    /// Byte layout: GameSession as 8 bytes, the WinSlots count and bytes, the Dices count and
    /// bytes, then CreateTime as a length-prefixed string.
    /// </summary>
    public class BSFHistory
    {

        public BSFHistory()
        {

        }

        public long GameSession { get; set; }

        /// <summary>
        /// Serialize reads Length directly, so both arrays must be non-null when serialized; an
        /// empty array is fine and writes only a count of 0.
        /// </summary>
        public byte[] WinSlots { get; set; }

        public byte[] Dices { get; set; }

        public string CreateTime { get; set; }

        
        /// <summary>
        /// Fixed type code returned on every call; the five classes in this file each use a
        /// different value.
        /// </summary>
        public static byte RegisterType
        {
            get { return 78; }
        }

        /// <summary>
        /// The argument is cast straight to BSFHistory, so any other type throws
        /// InvalidCastException. Example: GameSession 5, WinSlots {2, 4}, Dices {1, 3, 6} and
        /// CreateTime "ab" give 8 + 4 + 2 + 4 + 3 + 1 + 2 = 24 bytes.
        /// </summary>
        public static byte[] Serialize(object data)
        {
            BSFHistory item = (BSFHistory)data;
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    bw.Write(item.GameSession);
                    // The count goes first so the reader knows how many single bytes follow; each
                    // element is written through Write(byte) as exactly one byte.
                    int WinSlots_len = item.WinSlots.Length;
                    bw.Write(WinSlots_len);
                    foreach (var WinSlots_item in item.WinSlots)
                    {
                        bw.Write(WinSlots_item);
                    }
                    int Dices_len = item.Dices.Length;
                    bw.Write(Dices_len);
                    foreach (var Dices_item in item.Dices)
                    {
                        bw.Write(Dices_item);
                    }
                    // Write(string) puts a 7-bit-encoded length before the UTF-8 bytes and throws
                    // on a null string, so CreateTime must be set.
                    bw.Write(item.CreateTime);
                }
                // The array is taken after the writer's using block has flushed and closed the
                // stream; MemoryStream.ToArray still works on a closed stream.
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Expects bytes laid out as Serialize writes them. A buffer that is too short makes a Read
        /// call throw EndOfStreamException, and bytes past the last field are ignored.
        /// </summary>
        public static BSFHistory Desserialize(byte[] data)
        {
            BSFHistory result = new BSFHistory();
            using (MemoryStream ms = new MemoryStream(data))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    result.GameSession = br.ReadInt64();
                    // The array is sized from the stored count before it is filled, so a count of
                    // 0 gives an empty array, not null.
                    int WinSlots_len = br.ReadInt32();
                    result.WinSlots = new byte[WinSlots_len];
                    for (int i = 0; i < WinSlots_len; i++)
                    {
                        result.WinSlots[i] = br.ReadByte();
                    }
                    int Dices_len = br.ReadInt32();
                    result.Dices = new byte[Dices_len];
                    for (int i = 0; i < Dices_len; i++)
                    {
                        result.Dices[i] = br.ReadByte();
                    }
                    // ReadString consumes the length prefix that Write(string) produced, then
                    // exactly that many bytes.
                    result.CreateTime = br.ReadString();
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Byte layout: GameSession as 8 bytes, the Dices count and bytes, WinCash as 8 bytes, the
    /// CashBets count and strings, then CreateTime as a string.
    /// </summary>
    public class BSFHistoryByUser
    {

        public BSFHistoryByUser()
        {

        }

        public long GameSession { get; set; }

        public byte[] Dices { get; set; }

        public long WinCash { get; set; }

        /// <summary>
        /// Each entry goes out as its own length-prefixed string, so entries may differ in length;
        /// the array and every entry must be non-null.
        /// </summary>
        public string[] CashBets { get; set; }

        public string CreateTime { get; set; }


        public static byte RegisterType
        {
            get { return 110; }
        }

        /// <summary>
        /// Example: Dices {2, 5}, CashBets {"10", "200"} and CreateTime "t" give 8 + 4 + 2 + 8 + 4
        /// + 3 + 4 + 2 = 35 bytes.
        /// </summary>
        public static byte[] Serialize(object data)
        {
            BSFHistoryByUser item = (BSFHistoryByUser)data;
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    bw.Write(item.GameSession);
                    int Dices_len = item.Dices.Length;
                    bw.Write(Dices_len);
                    foreach (var Dices_item in item.Dices)
                    {
                        bw.Write(Dices_item);
                    }
                    // WinCash sits between the two arrays, so the reader must take it after the
                    // Dices bytes and before the CashBets count.
                    bw.Write(item.WinCash);
                    int CashBets_len = item.CashBets.Length;
                    bw.Write(CashBets_len);
                    foreach (var CashBets_item in item.CashBets)
                    {
                        bw.Write(CashBets_item);
                    }
                    bw.Write(item.CreateTime);
                }
                return ms.ToArray();
            }
        }

        public static BSFHistoryByUser Desserialize(byte[] data)
        {
            BSFHistoryByUser result = new BSFHistoryByUser();
            using (MemoryStream ms = new MemoryStream(data))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    result.GameSession = br.ReadInt64();
                    int Dices_len = br.ReadInt32();
                    result.Dices = new byte[Dices_len];
                    for (int i = 0; i < Dices_len; i++)
                    {
                        result.Dices[i] = br.ReadByte();
                    }
                    result.WinCash = br.ReadInt64();
                    int CashBets_len = br.ReadInt32();
                    result.CashBets = new string[CashBets_len];
                    for (int i = 0; i < CashBets_len; i++)
                    {
                        // Strings are read one at a time because each carries its own prefix; the
                        // count alone does not give their total size.
                        result.CashBets[i] = br.ReadString();
                    }
                    result.CreateTime = br.ReadString();
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Byte layout: Nickname as a string, then WinLoseCash as 8 bytes. This is the record that
    /// SlotPayCash embeds once per player.
    /// </summary>
    public class PayCash
    {
        public PayCash()
        {
        }

        public string Nickname { get; set; }

        public long WinLoseCash { get; set; }


        public static byte RegisterType
        {
            get { return 113; }
        }

        /// <summary>
        /// Example: Nickname "An" with any WinLoseCash gives 1 + 2 + 8 = 11 bytes. Nickname must be
        /// non-null.
        /// </summary>
        public static byte[] Serialize(object data)
        {
            PayCash item = (PayCash)data;
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    bw.Write(item.Nickname);
                    bw.Write(item.WinLoseCash);
                }
                return ms.ToArray();
            }
        }

        public static PayCash Desserialize(byte[] data)
        {
            PayCash result = new PayCash();
            using (MemoryStream ms = new MemoryStream(data))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    result.Nickname = br.ReadString();
                    result.WinLoseCash = br.ReadInt64();
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Byte layout: Nickname string, CurrentCash as 8 bytes, Avatar string, WinLoseCash as 8 bytes;
    /// both strings must be non-null when serialized.
    /// </summary>
    public class PlayerWinLose
    {

        public PlayerWinLose()
        {

        }

        public string Nickname { get; set; }

        public long CurrentCash { get; set; }

        public string Avatar { get; set; }

        public long WinLoseCash { get; set; }


        public static byte RegisterType
        {
            get { return 107; }
        }

        public static byte[] Serialize(object data)
        {
            PlayerWinLose item = (PlayerWinLose)data;
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    bw.Write(item.Nickname);
                    bw.Write(item.CurrentCash);
                    bw.Write(item.Avatar);
                    bw.Write(item.WinLoseCash);
                }
                return ms.ToArray();
            }
        }

        public static PlayerWinLose Desserialize(byte[] data)
        {
            PlayerWinLose result = new PlayerWinLose();
            using (MemoryStream ms = new MemoryStream(data))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    result.Nickname = br.ReadString();
                    result.CurrentCash = br.ReadInt64();
                    result.Avatar = br.ReadString();
                    result.WinLoseCash = br.ReadInt64();
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Byte layout: SlotId as one byte, TotalPayMoney as 8 bytes, then a player count and, for each
    /// player, an Int32 length followed by that player's PayCash bytes.
    /// </summary>
    public class SlotPayCash
    {
        public SlotPayCash()
        {
        }

        public byte SlotId { get; set; }

        public long TotalPayMoney { get; set; }

        public PayCash[] Players { get; set; }


        public static byte RegisterType
        {
            get { return 99; }
        }

        /// <summary>
        /// Players must be non-null; each element is passed to PayCash.Serialize, which casts it
        /// and writes its Nickname.
        /// </summary>
        public static byte[] Serialize(object data)
        {
            SlotPayCash item = (SlotPayCash)data;
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    bw.Write(item.SlotId);
                    bw.Write(item.TotalPayMoney);
                    int Players_len = item.Players.Length;
                    bw.Write(Players_len);
                    foreach (var Players_item in item.Players)
                    {
                        // Each player is serialized on its own first, so its byte length is known
                        // before it is written. Example: a player named "An" yields 11 bytes,
                        // stored as the Int32 11 plus those 11 bytes, 15 bytes in all.
                        byte[] Players_bytes = PayCash.Serialize(Players_item);
                        bw.Write(Players_bytes.Length);
                        bw.Write(Players_bytes);
                    }
                }
                return ms.ToArray();
            }
        }

        public static SlotPayCash Desserialize(byte[] data)
        {
            SlotPayCash result = new SlotPayCash();
            using (MemoryStream ms = new MemoryStream(data))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    result.SlotId = br.ReadByte();
                    result.TotalPayMoney = br.ReadInt64();
                    int Players_len = br.ReadInt32();
                    result.Players = new PayCash[Players_len];
                    for (int i = 0; i < Players_len; i++)
                    {
                        // ReadBytes takes only the stored length, so each PayCash is parsed from
                        // its own slice and cannot run into the next player. A short stream gives
                        // a shorter slice, which PayCash.Desserialize may then fail to read.
                        int Players_bytes_len = br.ReadInt32();
                        result.Players[i] = PayCash.Desserialize(br.ReadBytes(Players_bytes_len));
                    }
                }
            }
            return result;
        }
    }

}
