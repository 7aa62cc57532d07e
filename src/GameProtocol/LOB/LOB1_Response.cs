/*
 * Describes the LOB1 response: an array of levels, each with an id, a name and an array of blind
 * entries, where each entry holds a blind value, a minimum and maximum blind and a short status.
 */
using Photon.SocketServer;
using GameProtocol.Protocol;
using System.Collections.Generic;

namespace GameProtocol.LOB
{
    public class LOB1_Response : ResponseBase
    {
        public LOB1_Response()
        {
            // Both constructors set CodeRun to "LOB1", so an empty response and one rebuilt from a
            // received dictionary carry the same code.
            CodeRun = "LOB1";
        }

        public LOB1_Response(Dictionary<byte, object> data)
            : base(data)
        {
            CodeRun = "LOB1";
        }

        [CustomMember(Name = "Levels")]
        public Level[] Levels { get; set; }
    }

    public class BlindLevel
    {
        public BlindLevel()
        {
        }

        public int Blind { get; set; }
        public int MinBlind { get; set; }
        public int MaxBlind { get; set; }

        public short Status { get; set; }
    }

    public class Level
    {
        public Level()
        {
        }

        public int LevelId { get; set; }
        public string LevelName { get; set; }

        [CustomMember(Name = "Blinds")]
        public BlindLevel[] Blinds { get; set; }
    }
}
