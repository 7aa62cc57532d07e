/*
 * Push with required CurrentCash (code 17) and WinCash (code 18), tagged "DOG3". Its only
 * constructor takes a dictionary and sets Flag to 0.
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;
namespace GameProtocol.DOG
{
    public class  DOG3_Push : PushBase
    {
        public DOG3_Push(Dictionary<byte, object> dict) : base(dict) {  this.Flag = 0; }
        public override void SetCodeRun() { CodeRun = "DOG3"; }
        [DataMember(Code = (byte)17, IsOptional = false)]public long CurrentCash { get; set; }
        [DataMember(Code = (byte)18, IsOptional = false)]public long WinCash { get; set; }
    }
}
