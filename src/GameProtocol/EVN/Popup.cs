/*
 * Popup entry holding an image URL, a type byte and an info text. Serialize writes them in that
 * order and Desserialize reads them back in the same order.
 */
using UnityEngine;

namespace GameProtocol.EVN
{
    public class Popup
    {
        public Popup() { }       
        public string UrlImage { get; set; }
        public byte PopupType { get; set; }
        public string PopupInfo { get; set; }

        public static byte RegisterType { get { return (byte)'p'; } }
        public static byte[] Serialize(object data)
        {
            Popup img = (Popup)data;
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                using (System.IO.BinaryWriter w = new System.IO.BinaryWriter(ms))
                {     
                    // UrlImage and PopupInfo must be non-null. Example: "ab", type 1 and "c" give
                    // 3 + 1 + 2 = 6 bytes.
                    w.Write(img.UrlImage);
                    w.Write(img.PopupType);
                    w.Write(img.PopupInfo);
                }
                return ms.ToArray();
            }
        }
        public static Popup Desserialize(byte[] data)
        {
            Popup img = new Popup();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(data))
            {
                using (System.IO.BinaryReader r = new System.IO.BinaryReader(ms))
                {
                    img.UrlImage = r.ReadString();
                    img.PopupType = r.ReadByte();
                    img.PopupInfo = r.ReadString();
                }
            }
            return img;
        }
    }
}
