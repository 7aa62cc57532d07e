/*
 * Response to LOB0 listing channels, each a Channel with an id and a name. The array is tagged
 * with the project's CustomMember attribute by name instead of a DataMember byte key.
 */
namespace GameProtocol.LOB
{
    using System;
    using Photon.SocketServer;
    using System.Collections.Generic;
    using Photon.SocketServer.Rpc;

    public class Channel
    {
        public Channel()
        {
        }

        public int ChannelId { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Example: ChannelId 3 and Name "Gold" give "[Channel: ChannelId=3, Name=Gold]". A null
        /// Name prints as nothing after the equals sign.
        /// </summary>
        public override string ToString()
        {
            return String.Format("[Channel: ChannelId={0}, Name={1}]", ChannelId, Name);
        }
    }

    public class LOB0_Response : GameProtocol.Protocol.ResponseBase
    {
        public LOB0_Response() : base()
        {
            CodeRun = "LOB0";
        }

        public LOB0_Response(Dictionary<byte, object> data) : base(data)
        {
            CodeRun = "LOB0";
        }

        [GameProtocol.Protocol.CustomMember(Name = "Channels")]
        public Channel[] Channels { get; set; }
    }
}
