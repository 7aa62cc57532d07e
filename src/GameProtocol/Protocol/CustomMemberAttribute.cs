using System;

namespace GameProtocol.Protocol
{
    /// <summary>
    /// Marks a property that has no parameter code: it travels by Name (the property name when
    /// Name is empty) in the message's custom-member table, and a plain object in it travels as
    /// a table of its public properties.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class CustomMemberAttribute : Attribute
    {
        public string Name { get; set; }
    }
}
