/*
 * Push with an optional RemainTime under code 11, the same code DOG4_Push uses, and a byte
 * GameState under code 10, tagged "DOG5"; its constructor sets Flag to 0.
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;
namespace GameProtocol.DOG
{
   public class DOG5_Push : PushBase
    {
        public DOG5_Push(Dictionary<byte, object> dict) : base(dict) {  this.Flag = 0; }
        public override void SetCodeRun() { CodeRun = "DOG5"; }
        [DataMember(Code = (byte)11, IsOptional = true)]public long RemainTime { get; set; }
        [DataMember(Code = (byte)10, IsOptional = true)]public byte GameState { get; set; }
    }
}
