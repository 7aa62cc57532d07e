/*
 * Record of one dog race: a session id, a list of result bytes and a creation time string,
 * converted to and from a byte array by two static methods. Serialize writes the session id, then
 * a count-prefixed list of result bytes, then the time string. Desserialize reads the fields back
 * in exactly that order, so any change to one method must be made in the other. RegisterType gives
 * the type a fixed one-byte tag that can be read without an instance.
 */
using UnityEngine;

namespace GameProtocol.DOG
{
    public class DogRacingHistory
    {
        public DogRacingHistory() { }      

        public long GameSession { get; set; }
        public byte[] Result { get; set; }
        public string CreateTime { get; set; }

        public static byte RegisterType { get { return (byte)'Z'; } }
        public static byte[] Serialize(object data)
        {
            DogRacingHistory img = (DogRacingHistory)data;
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                using (System.IO.BinaryWriter w = new System.IO.BinaryWriter(ms))
                {                            
                    w.Write(img.GameSession);
                    // Result must be non-null here. CreateTime must also be non-null, because
                    // BinaryWriter.Write throws on a null string.
                    int count = img.Result.Length;
                    w.Write(count);
                    foreach (byte Result in img.Result)
                    {
                        w.Write(Result);
                    }
                    w.Write(img.CreateTime);
                }
                // ToArray is called after the writer's using block has flushed it. Example: three
                // results and CreateTime "ab" give 8 + 4 + 3 + 1 + 2 = 18 bytes, where the 1 is
                // the string's length prefix.
                return ms.ToArray();
            }
        }
        public static DogRacingHistory Desserialize(byte[] data)
        {
            DogRacingHistory img = new DogRacingHistory();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(data))
            {
                using (System.IO.BinaryReader r = new System.IO.BinaryReader(ms))
                {                   
                    img.GameSession = r.ReadInt64();
                    // A negative count makes the array allocation throw. A count larger than the
                    // bytes left ends in EndOfStreamException.
                    int count = r.ReadInt32();
                    img.Result = new byte[count];
                    for (int i = 0; i < count; i++)
                    {
                        img.Result[i] = r.ReadByte();
                    }
                    img.CreateTime = r.ReadString();
                }
            }
            return img;
        }
    }
}
