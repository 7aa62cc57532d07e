/*
 * Turns a message's attributed public properties into a byte-keyed dictionary and back, using
 * reflection. GetMembers finds the readable and writable properties marked [DataMember] or
 * [CustomMember] once per type and caches them in a static table that every instance and thread
 * shares. ToDictionary walks that list and writes coded members through ToWire under their codes,
 * and named members through ToTable into one Hashtable. The dictionary constructor runs
 * FromDictionary over the same list and converts each value it finds back with FromWire. ToWire
 * and FromWire recurse into nested lists, so either direction can go several levels deep.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;

namespace GameProtocol.Protocol
{
    /// <summary>
    /// Base of every request, response and push. The [DataMember] properties travel as a
    /// byte-keyed dictionary: ToDictionary writes each one under its Code, and the dictionary
    /// constructor reads them back. Enums travel as their number and lists as arrays; custom
    /// types stay objects and are written by their registered serializer. A member that is missing
    /// or cannot be read keeps its default rather than throwing, so an error reply that carries
    /// only ErrorCode and ErrorMsg still reads.
    /// </summary>
    public abstract class MessageBase : Operation
    {
        public const byte ANSWER = 1;
        public const byte PUSH = 2;

        /// <summary>
        /// Key of the table that carries the [CustomMember] properties by name. Plain objects in
        /// it become tables of their properties, nested as deep as they go.
        /// </summary>
        public const byte CUSTOM_MEMBERS = 255;

        /// <summary>
        /// Cache of members per concrete type, filled on first use; GetMembers locks it because it
        /// is static and can be written from more than one thread.
        /// </summary>
        private static readonly Dictionary<Type, Member[]> members = new Dictionary<Type, Member[]>();

        protected MessageBase()
        {
        }

        /// <summary>
        /// A null dictionary is read as an empty one, so every member keeps its default.
        /// </summary>
        protected MessageBase(Dictionary<byte, object> dict)
        {
            FromDictionary(dict ?? new Dictionary<byte, object>());
        }

        /// <summary>
        /// Server side only: the Operation constructor throws on the client.
        /// </summary>
        protected MessageBase(IRpcProtocol rpcProtocol, OperationRequest operationRequest)
            : base(rpcProtocol, operationRequest)
        {
        }

        /// <summary>
        /// The base constructor takes only the protocol and the request, so the send parameters are
        /// stored here.
        /// </summary>
        protected MessageBase(IRpcProtocol rpcProtocol, OperationRequest operationRequest, SendParameters sendParameters)
            : base(rpcProtocol, operationRequest)
        {
            SendParameters = sendParameters;
        }

        [DataMember(Code = (byte)ParameterCode.Flag, IsOptional = true)]
        public byte Flag { get; set; }

        /// <summary>
        /// Request id: the hash of the listener that waits for the reply. The server echoes it.
        /// </summary>
        [DataMember(Code = (byte)ParameterCode.SenderId, IsOptional = true)]
        public int SenderId { get; set; }

        [DataMember(Code = (byte)ParameterCode.CodeRun, IsOptional = true)]
        public string CodeRun { get; set; }

        public SendParameters SendParameters { get; set; }

        /// <summary>
        /// Sets CodeRun to the message's code; Network.SendOperation calls it before sending.
        /// </summary>
        public virtual void SetCodeRun()
        {
        }

        /// <summary>
        /// Coded members go under their Code after ToWire; named members are converted by ToTable
        /// and collected into a single table.
        /// </summary>
        public Dictionary<byte, object> ToDictionary()
        {
            var dict = new Dictionary<byte, object>();
            var custom = new Hashtable();
            foreach (Member member in GetMembers(GetType()))
            {
                object value = member.Property.GetValue(this, null);
                if (member.CustomName != null)
                {
                    // Custom members are written even when null, as a null entry under their name.
                    custom[member.CustomName] = ToTable(value);
                }
                else if (value != null || !member.IsOptional)
                {
                    // IsOptional only drops null values, so value-type members such as Flag and
                    // SenderId are always written, 0 included; a required member that is null goes
                    // as a null entry.
                    dict[member.Code] = ToWire(value);
                }
            }
            // The table is non-empty whenever the type has any [CustomMember] property, because
            // those are always written; other messages carry no key 255.
            if (custom.Count > 0)
            {
                dict[CUSTOM_MEMBERS] = custom;
            }
            return dict;
        }

        private void FromDictionary(Dictionary<byte, object> dict)
        {
            object table;
            // When key 255 is missing or is not a Hashtable, no custom member is found and all of
            // them keep their defaults.
            dict.TryGetValue(CUSTOM_MEMBERS, out table);
            foreach (Member member in GetMembers(GetType()))
            {
                object value = null;
                // A key that is present with a null value still counts as found; FromWire then
                // sets the type's default, 0 for value types.
                bool found = member.CustomName == null
                    ? dict.TryGetValue(member.Code, out value)
                    : table is Hashtable && ((Hashtable)table).ContainsKey(member.CustomName);
                if (!found)
                {
                    continue;
                }
                if (member.CustomName != null)
                {
                    value = ((Hashtable)table)[member.CustomName];
                }
                // A conversion or setter failure leaves only this member unset; the members after
                // it are still read.
                try
                {
                    member.Property.SetValue(this, FromWire(value, member.Property.PropertyType), null);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Reflection runs once per type; later calls return the cached array, which callers only
        /// read.
        /// </summary>
        private static Member[] GetMembers(Type type)
        {
            lock (members)
            {
                Member[] result;
                if (!members.TryGetValue(type, out result))
                {
                    var list = new List<Member>();
                    foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                    {
                        var data = (DataMember)Attribute.GetCustomAttribute(property, typeof(DataMember));
                        var custom = (CustomMemberAttribute)Attribute.GetCustomAttribute(property, typeof(CustomMemberAttribute));
                        // A property without both a getter and a setter is skipped, so it never
                        // travels even when it is marked.
                        if ((data != null || custom != null) && property.CanWrite && property.CanRead)
                        {
                            // When a property carries both attributes, DataMember wins and the
                            // property travels by its code; a custom-only member gets Code 255 and
                            // always counts as optional.
                            list.Add(new Member
                            {
                                Property = property,
                                Code = data != null ? data.Code : CUSTOM_MEMBERS,
                                IsOptional = data == null || data.IsOptional,
                                CustomName = data != null ? null : (custom.Name ?? property.Name)
                            });
                        }
                    }
                    result = list.ToArray();
                    members[type] = result;
                }
                return result;
            }
        }

        /// <summary>
        /// The element type of T[] or List&lt;T&gt;, otherwise null.
        /// </summary>
        private static Type ElementType(Type type)
        {
            // Only arrays and List<T> count as collections; any other type is handled as a single
            // value.
            if (type.IsArray)
            {
                return type.GetElementType();
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return type.GetGenericArguments()[0];
            }
            return null;
        }

        /// <summary>
        /// Type a value takes on the wire, e.g. List&lt;E&gt; with E : byte gives byte[], and
        /// List&lt;int[]&gt; gives int[] → int[][].
        /// </summary>
        private static Type WireType(Type type)
        {
            if (type.IsEnum)
            {
                return Enum.GetUnderlyingType(type);
            }
            Type element = ElementType(type);
            return element == null ? type : WireType(element).MakeArrayType();
        }

        private static object ToWire(object value)
        {
            if (value == null)
            {
                return null;
            }
            Type type = value.GetType();
            if (type.IsEnum)
            {
                // An enum becomes its underlying number, e.g. a short-based enum value 3 becomes
                // (short)3.
                return Convert.ChangeType(value, Enum.GetUnderlyingType(type), CultureInfo.InvariantCulture);
            }
            Type element = ElementType(type);
            // Non-collections, and arrays whose elements already have their wire type (int[],
            // string[]), are returned as the same object; enum arrays and every List<T> are
            // rebuilt.
            if (element == null || (type.IsArray && WireType(element) == element))
            {
                return value;
            }
            var list = (IList)value;
            // A List<E> of 2 items with E : short becomes a short[2].
            Array array = Array.CreateInstance(WireType(element), list.Count);
            for (int i = 0; i < list.Count; i++)
            {
                array.SetValue(ToWire(list[i]), i);
            }
            return array;
        }

        /// <summary>
        /// The checks run in this order: null, a value already of the target type, number to enum,
        /// collections, Hashtable to object, and number to number.
        /// </summary>
        private static object FromWire(object value, Type target)
        {
            if (value == null)
            {
                // null gives 0 for numbers, the zero value for enums and structs, and null for
                // references.
                return target.IsValueType ? Activator.CreateInstance(target) : null;
            }
            // A value that already fits is returned as it is, so received arrays are not copied.
            if (target.IsInstanceOfType(value))
            {
                return value;
            }
            // Enum.ToObject accepts any number, e.g. (byte)2 gives the enum value 2 even when no
            // member is named for it.
            if (target.IsEnum && IsNumber(value.GetType()))
            {
                return Enum.ToObject(target, value);
            }
            Type element = ElementType(target);
            if (element != null && value is IList)
            {
                var source = (IList)value;
                // Arrays are made at the source length and filled by index; List<T> starts empty
                // and is filled with Add.
                IList result = target.IsArray ? Array.CreateInstance(element, source.Count) : (IList)Activator.CreateInstance(target);
                for (int i = 0; i < source.Count; i++)
                {
                    object item = FromWire(source[i], element);
                    if (target.IsArray)
                    {
                        result[i] = item;
                    }
                    else
                    {
                        result.Add(item);
                    }
                }
                return result;
            }
            // This reads ToTable's output back. The target needs a parameterless constructor; keys
            // with no matching writable property are ignored, and properties without a key keep
            // their defaults.
            if (value is Hashtable && !target.IsPrimitive && target != typeof(string))
            {
                object instance = Activator.CreateInstance(target);
                foreach (PropertyInfo property in target.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (property.CanWrite && ((Hashtable)value).ContainsKey(property.Name))
                    {
                        property.SetValue(instance, FromWire(((Hashtable)value)[property.Name], property.PropertyType), null);
                    }
                }
                return instance;
            }
            // An int 5 read into a long property gives 5L; a value out of range makes ChangeType
            // throw OverflowException.
            if (IsNumber(target) && IsNumber(value.GetType()))
            {
                return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            }
            // Any other pairing throws; FromDictionary catches the exception, so the member keeps
            // its default.
            throw new InvalidCastException(string.Format("a {0} cannot be read as {1}", value.GetType().Name, target.Name));
        }

        /// <summary>
        /// A [CustomMember] value for the wire: plain objects become tables of their properties.
        /// </summary>
        private static object ToTable(object value)
        {
            // Null, strings, primitives and enums go through ToWire, so enums become numbers here
            // too.
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
            {
                return ToWire(value);
            }
            // Any IList, array or list, becomes an object[] of converted items, whereas ToWire
            // keeps typed arrays.
            if (value is IList)
            {
                var list = (IList)value;
                var items = new object[list.Count];
                for (int i = 0; i < items.Length; i++)
                {
                    items[i] = ToTable(list[i]);
                }
                return items;
            }
            // Other objects become a table keyed by property name, recursing into nested objects;
            // indexers are skipped because they need arguments.
            var table = new Hashtable();
            foreach (PropertyInfo property in value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.GetIndexParameters().Length == 0)
                {
                    table[property.Name] = ToTable(property.GetValue(value, null));
                }
            }
            return table;
        }

        /// <summary>
        /// Counts int, byte, long, float, double and similar types; bool, char and the
        /// pointer-sized integers are left out.
        /// </summary>
        private static bool IsNumber(Type type)
        {
            return type.IsPrimitive && type != typeof(bool) && type != typeof(char) && type != typeof(IntPtr) && type != typeof(UIntPtr);
        }

        /// <summary>
        /// One property that travels; a null CustomName means it travels by Code.
        /// </summary>
        private class Member
        {
            public PropertyInfo Property;
            public byte Code;
            public bool IsOptional;
            public string CustomName;
        }
    }
}
