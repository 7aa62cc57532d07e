/*
 * Description of one event: an id, a title, new and shown flags, a type byte and six more strings,
 * converted to bytes by Serialize and back by Desserialize. Both methods walk the eleven fields in
 * one fixed order: int, string, two bools, byte, then six strings. A field that is added, removed
 * or moved must change in both methods; otherwise every later field is read from the wrong bytes
 * and the read may run past the end.
 */
using UnityEngine;

namespace GameProtocol.EVN
{
    public class EventDetail
    {
        public EventDetail() { }
        public int EventId { get; set; }
        public string Title { get; set; }
        public bool IsNew { get; set; }
        public bool IsShow { get; set; }
        public byte EventType { get; set; }
        public string UrlIcon { get; set; }
        public string UrlImage { get; set; }
        public string ImageLobby { get; set; }
        public string EventInfo { get; set; }
        public string JoinEvent { get; set; }
        public string TopEvent { get; set; }

        public static byte RegisterType { get { return (byte)'E'; } }

        public static byte[] Serialize(object data)
        {
            EventDetail eventDetail = (EventDetail)data;
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                using (System.IO.BinaryWriter w = new System.IO.BinaryWriter(ms))
                {
                    // All seven string properties must be non-null, because BinaryWriter.Write
                    // throws on null strings. Each bool is written as one byte.
                    w.Write(eventDetail.EventId);
                    w.Write(eventDetail.Title);
                    w.Write(eventDetail.IsNew);
                    w.Write(eventDetail.IsShow);
                    w.Write(eventDetail.EventType);
                    w.Write(eventDetail.UrlIcon);
                    w.Write(eventDetail.UrlImage);
                    w.Write(eventDetail.ImageLobby);
                    w.Write(eventDetail.EventInfo);
                    w.Write(eventDetail.JoinEvent);
                    w.Write(eventDetail.TopEvent);
                }
                // Example: with every string one character long, the output is 4 + 7 × 2 + 1 + 1 +
                // 1 = 21 bytes.
                return ms.ToArray();
            }
        }
        public static EventDetail Desserialize(byte[] data)
        {
            EventDetail eventDetail = new EventDetail();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(data))
            {
                using (System.IO.BinaryReader r = new System.IO.BinaryReader(ms))
                {
                    // Truncated input ends in EndOfStreamException partway through, so no partly
                    // filled EventDetail is returned.
                    eventDetail.EventId = r.ReadInt32();
                    eventDetail.Title = r.ReadString();
                    eventDetail.IsNew = r.ReadBoolean();
                    eventDetail.IsShow = r.ReadBoolean();
                    eventDetail.EventType = r.ReadByte();
                    eventDetail.UrlIcon = r.ReadString();
                    eventDetail.UrlImage = r.ReadString();
                    eventDetail.ImageLobby = r.ReadString();
                    eventDetail.EventInfo = r.ReadString();
                    eventDetail.JoinEvent = r.ReadString();
                    eventDetail.TopEvent = r.ReadString();
                }
            }
            return eventDetail;
        }
    }
}
