/*
 * New-session push with an optional DogRacing array (code 14) and an optional RemainTime (code
 * 11), tagged "DOG4". Its only constructor takes a dictionary and sets Flag to 0.
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;
namespace GameProtocol.DOG
{
    /// <summary>
    /// Bắt đầu phiên mới
    /// </summary>
    public class DOG4_Push: PushBase
    {
        public DOG4_Push(Dictionary<byte, object> dict) : base(dict) { this.Flag = 0; }
        public override void SetCodeRun() { CodeRun = "DOG4"; }
        [DataMember(Code = (byte)14, IsOptional = true)]public DogRacing[] DogRacings { get; set; }
        [DataMember(Code = (byte)11, IsOptional = true)]public long RemainTime { get; set; }
    }
}
