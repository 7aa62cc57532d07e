// Stand-in for the Photon client library (ExitGames.Client.Photon): the wire format, shared by PhotonPeer and stubs/GameServer; not the real library.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ExitGames.Client.Photon
{
    /// <summary>
    /// One frame: an operation request ('q'), its response ('p') or an event ('e').
    /// </summary>
    internal class Message
    {
        public const byte Request = (byte)'q';
        public const byte Response = (byte)'p';
        public const byte Event = (byte)'e';

        public byte Kind;
        public byte Code;
        public short ReturnCode;
        public string DebugMessage;
        public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();
    }

    /// <summary>
    /// Frames are an Int32 length (little-endian) and a payload: kind, code, return code, debug
    /// message (responses only) and the parameter dictionary. A value is a type descriptor and a
    /// body. Descriptors: '*' null, 'o' bool, 'b' byte, 'k' short, 'i' int, 'l' long, 'f' float,
    /// 'd' double, 's' string, 'x' byte[], 'y' + element descriptor for any other array ('a' is an
    /// object element), 'D' Dictionary&lt;byte, object&gt;, 'h' Hashtable, 'c' + code for a
    /// registered custom type. Bodies are BinaryWriter values; arrays, byte[] and custom data
    /// start with an Int32 count; elements of value type are bare bodies, others whole values.
    /// </summary>
    internal static class Protocol
    {
        private const int MaxFrame = 64 * 1024 * 1024;

        private class CustomType
        {
            public Type Type;
            public byte Code;
            public SerializeMethod Serialize;
            public DeserializeMethod Deserialize;
        }

        private static readonly Dictionary<Type, CustomType> byType = new Dictionary<Type, CustomType>();
        private static readonly Dictionary<byte, CustomType> byCode = new Dictionary<byte, CustomType>();

        /// <summary>
        /// Like Photon: false, and nothing changes, when the type or the code is taken.
        /// </summary>
        public static bool RegisterType(Type type, byte code, SerializeMethod serialize, DeserializeMethod deserialize)
        {
            lock (byType)
            {
                if (type == null || byType.ContainsKey(type) || byCode.ContainsKey(code))
                {
                    return false;
                }
                var custom = new CustomType { Type = type, Code = code, Serialize = serialize, Deserialize = deserialize };
                byType[type] = custom;
                byCode[code] = custom;
                return true;
            }
        }

        public static void WriteFrame(Stream stream, byte[] payload)
        {
            var frame = new byte[payload.Length + 4];
            BitConverter.GetBytes(payload.Length).CopyTo(frame, 0);
            if (!BitConverter.IsLittleEndian)
            {
                Array.Reverse(frame, 0, 4);
            }
            payload.CopyTo(frame, 4);
            stream.Write(frame, 0, frame.Length);
            stream.Flush();
        }

        /// <summary>
        /// The next payload, or null when the stream ends between frames.
        /// </summary>
        public static byte[] ReadFrame(Stream stream)
        {
            byte[] head = ReadExactly(stream, 4, true);
            if (head == null)
            {
                return null;
            }
            int length = head[0] | head[1] << 8 | head[2] << 16 | head[3] << 24;
            if (length < 0 || length > MaxFrame)
            {
                throw new InvalidDataException("bad frame length " + length);
            }
            return ReadExactly(stream, length, false);
        }

        private static byte[] ReadExactly(Stream stream, int count, bool endAllowed)
        {
            var buffer = new byte[count];
            int done = 0;
            while (done < count)
            {
                int read = stream.Read(buffer, done, count - done);
                if (read <= 0)
                {
                    if (done == 0 && endAllowed)
                    {
                        return null;
                    }
                    throw new EndOfStreamException("connection closed inside a frame");
                }
                done += read;
            }
            return buffer;
        }

        public static byte[] Serialize(Message message)
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream, Encoding.UTF8))
            {
                writer.Write(message.Kind);
                writer.Write(message.Code);
                if (message.Kind == Message.Response)
                {
                    writer.Write(message.ReturnCode);
                    WriteValue(writer, message.DebugMessage);
                }
                WriteBody(writer, typeof(Dictionary<byte, object>), message.Parameters ?? new Dictionary<byte, object>());
                writer.Flush();
                return stream.ToArray();
            }
        }

        public static Message Deserialize(byte[] payload)
        {
            using (var reader = new BinaryReader(new MemoryStream(payload), Encoding.UTF8))
            {
                var message = new Message { Kind = reader.ReadByte(), Code = reader.ReadByte() };
                if (message.Kind == Message.Response)
                {
                    message.ReturnCode = reader.ReadInt16();
                    message.DebugMessage = (string)ReadValue(reader);
                }
                else if (message.Kind != Message.Request && message.Kind != Message.Event)
                {
                    throw new InvalidDataException("unknown frame kind " + message.Kind);
                }
                message.Parameters = (Dictionary<byte, object>)ReadBody(reader, typeof(Dictionary<byte, object>));
                return message;
            }
        }

        public static void WriteValue(BinaryWriter writer, object value)
        {
            if (value == null)
            {
                writer.Write((byte)'*');
                return;
            }
            WriteType(writer, value.GetType());
            WriteBody(writer, value.GetType(), value);
        }

        public static object ReadValue(BinaryReader reader)
        {
            Type type = ReadType(reader);
            return type == null ? null : ReadBody(reader, type);
        }

        private static char TagOf(Type type)
        {
            if (type == typeof(object)) return 'a';
            if (type == typeof(bool)) return 'o';
            if (type == typeof(byte)) return 'b';
            if (type == typeof(short)) return 'k';
            if (type == typeof(int)) return 'i';
            if (type == typeof(long)) return 'l';
            if (type == typeof(float)) return 'f';
            if (type == typeof(double)) return 'd';
            if (type == typeof(string)) return 's';
            if (type == typeof(byte[])) return 'x';
            if (type.IsArray && type.GetArrayRank() == 1) return 'y';
            // Only Dictionary<byte, object> is a wire dictionary in this stub. Any other
            // Dictionary type falls through to the NotSupportedException below unless it is
            // registered, whereas Photon also serializes other generic dictionaries.
            if (type == typeof(Dictionary<byte, object>)) return 'D';
            if (type == typeof(Hashtable)) return 'h';
            lock (byType)
            {
                if (byType.ContainsKey(type)) return 'c';
            }
            throw new NotSupportedException("cannot serialize a " + type.FullName + " (not a wire type and not registered)");
        }

        private static void WriteType(BinaryWriter writer, Type type)
        {
            char tag = TagOf(type);
            writer.Write((byte)tag);
            if (tag == 'y')
            {
                WriteType(writer, type.GetElementType());
            }
            else if (tag == 'c')
            {
                lock (byType)
                {
                    writer.Write(byType[type].Code);
                }
            }
        }

        private static Type ReadType(BinaryReader reader)
        {
            char tag = (char)reader.ReadByte();
            switch (tag)
            {
                case '*': return null;
                case 'a': return typeof(object);
                case 'o': return typeof(bool);
                case 'b': return typeof(byte);
                case 'k': return typeof(short);
                case 'i': return typeof(int);
                case 'l': return typeof(long);
                case 'f': return typeof(float);
                case 'd': return typeof(double);
                case 's': return typeof(string);
                case 'x': return typeof(byte[]);
                case 'y': return ReadType(reader).MakeArrayType();
                case 'D': return typeof(Dictionary<byte, object>);
                case 'h': return typeof(Hashtable);
                case 'c':
                    byte code = reader.ReadByte();
                    lock (byType)
                    {
                        CustomType custom;
                        if (byCode.TryGetValue(code, out custom))
                        {
                            return custom.Type;
                        }
                    }
                    throw new InvalidDataException("custom type code " + code + " is not registered");
                default:
                    throw new InvalidDataException("unknown type tag " + (int)tag);
            }
        }

        private static void WriteBody(BinaryWriter writer, Type type, object value)
        {
            switch (TagOf(type))
            {
                case 'o': writer.Write((bool)value); break;
                case 'b': writer.Write((byte)value); break;
                case 'k': writer.Write((short)value); break;
                case 'i': writer.Write((int)value); break;
                case 'l': writer.Write((long)value); break;
                case 'f': writer.Write((float)value); break;
                case 'd': writer.Write((double)value); break;
                case 's': writer.Write((string)value); break;
                case 'x':
                    writer.Write(((byte[])value).Length);
                    writer.Write((byte[])value);
                    break;
                case 'y':
                    var array = (Array)value;
                    Type element = type.GetElementType();
                    writer.Write(array.Length);
                    foreach (object item in array)
                    {
                        if (element.IsValueType)
                        {
                            WriteBody(writer, element, item);
                        }
                        else
                        {
                            WriteValue(writer, item);
                        }
                    }
                    break;
                case 'D':
                    var dict = (Dictionary<byte, object>)value;
                    writer.Write(dict.Count);
                    foreach (KeyValuePair<byte, object> pair in dict)
                    {
                        writer.Write(pair.Key);
                        WriteValue(writer, pair.Value);
                    }
                    break;
                case 'h':
                    var table = (Hashtable)value;
                    writer.Write(table.Count);
                    foreach (DictionaryEntry entry in table)
                    {
                        WriteValue(writer, entry.Key);
                        WriteValue(writer, entry.Value);
                    }
                    break;
                case 'c':
                    CustomType custom;
                    lock (byType)
                    {
                        custom = byType[type];
                    }
                    byte[] data = custom.Serialize(value);
                    writer.Write(data.Length);
                    writer.Write(data);
                    break;
                default:
                    throw new NotSupportedException("cannot serialize a bare " + type.FullName);
            }
        }

        private static object ReadBody(BinaryReader reader, Type type)
        {
            switch (TagOf(type))
            {
                case 'o': return reader.ReadBoolean();
                case 'b': return reader.ReadByte();
                case 'k': return reader.ReadInt16();
                case 'i': return reader.ReadInt32();
                case 'l': return reader.ReadInt64();
                case 'f': return reader.ReadSingle();
                case 'd': return reader.ReadDouble();
                case 's': return reader.ReadString();
                case 'x': return reader.ReadBytes(ReadCount(reader));
                case 'y':
                    Type element = type.GetElementType();
                    Array array = Array.CreateInstance(element, ReadCount(reader));
                    for (int i = 0; i < array.Length; i++)
                    {
                        array.SetValue(element.IsValueType ? ReadBody(reader, element) : ReadValue(reader), i);
                    }
                    return array;
                case 'D':
                    int count = ReadCount(reader);
                    var dict = new Dictionary<byte, object>();
                    for (int i = 0; i < count; i++)
                    {
                        byte key = reader.ReadByte();
                        dict[key] = ReadValue(reader);
                    }
                    return dict;
                case 'h':
                    int entries = ReadCount(reader);
                    var table = new Hashtable();
                    for (int i = 0; i < entries; i++)
                    {
                        object key = ReadValue(reader);
                        table[key] = ReadValue(reader);
                    }
                    return table;
                case 'c':
                    CustomType custom;
                    lock (byType)
                    {
                        custom = byType[type];
                    }
                    return custom.Deserialize(reader.ReadBytes(ReadCount(reader)));
                default:
                    throw new InvalidDataException("cannot read a bare " + type.FullName);
            }
        }

        private static int ReadCount(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            if (count < 0 || count > MaxFrame)
            {
                throw new InvalidDataException("bad count " + count);
            }
            return count;
        }
    }
}
