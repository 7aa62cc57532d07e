/*
 * Pairs a code string with a type string, both set only by the constructor, and compares two
 * filters by both values.
 */
using System;

namespace Broadcast
{
    public class MessageFilter
    {
        private string code = string.Empty;
        private string type = string.Empty;

        public MessageFilter(string code, string type)
        {
            this.code = code;
            this.type = type;
        }

        public string Code
        {
            get { return code; }
            private set { code = value; }
        }

        public string Type
        {
            get { return type; }
            private set { type = value; }
        }

        public bool Equals(MessageFilter other)
        {
            // Uses ordinal string equality, so matching is case-sensitive; a null other, Code or
            // Type throws NullReferenceException.
            return Code.Equals(other.Code) && Type.Equals(other.Type);
        }
    }
}
