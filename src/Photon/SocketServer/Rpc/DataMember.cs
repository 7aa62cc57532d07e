/*
 * Marks a property as a message field, allowing one attribute per property with Code as its key;
 * MesssageJsonSerializer checks only that it is present.
 */
using System;

namespace Photon.SocketServer.Rpc
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class DataMember : Attribute
    {
        public DataMember()
        {
        }

        public string Name { get; set; }

        public bool IsOptional { get; set; }

        /// <summary>Serialize Key For this Property</summary>
        public byte Code { get; set; }
    }
}
