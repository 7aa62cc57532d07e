/*
 * Groups a reflected member with an IsField flag and a Type. It is a struct, so assignment copies
 * all three fields.
 */
using System;
using System.Reflection;

namespace LitJson
{
    internal struct PropertyMetadata
    {
        public MemberInfo Info;
        public bool IsField;
        public Type Type;
    }
}
