namespace GameProtocol.ANN
{
    /// <summary>
    /// One inbox announcement (ANN1_Response.Announces). For BUY_CARD and GAME_CODE the Content
    /// is a comma-separated list that the inbox splits.
    /// </summary>
    public class Announce
    {
        public Announce()
        { }

        public int AnnouneId { get; set; }
        public AnnType Type { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string StartTime { get; set; }

        public static byte RegisterType
        {
            get
            {
                return (byte)'A';
            }
        }

        /// <summary>
        /// AnnouneId, Type as one byte, then Title, Content, StartTime; null strings go as empty.
        /// </summary>
        public static byte[] Serialize(object data)
        {
            var instance = (Announce)data;
            using (var ms = new System.IO.MemoryStream())
            using (var bw = new System.IO.BinaryWriter(ms))
            {
                bw.Write(instance.AnnouneId);
                bw.Write((byte)instance.Type);
                bw.Write(instance.Title ?? string.Empty);
                bw.Write(instance.Content ?? string.Empty);
                bw.Write(instance.StartTime ?? string.Empty);
                return ms.ToArray();
            }
        }

        public static Announce Desserialize(byte[] data)
        {
            var instance = new Announce();
            using (var ms = new System.IO.MemoryStream(data))
            using (var br = new System.IO.BinaryReader(ms))
            {
                instance.AnnouneId = br.ReadInt32();
                instance.Type = (AnnType)br.ReadByte();
                instance.Title = br.ReadString();
                instance.Content = br.ReadString();
                instance.StartTime = br.ReadString();
            }
            return instance;
        }
    }

    /// <summary>
    /// NORMAL is plain text; the other two carry card or gift-code details in Content.
    /// </summary>
    public enum AnnType : byte
    {
        NORMAL = 0,
        BUY_CARD = 1,
        GAME_CODE = 2
    }
}
