/*
 * Three messages share the CodeRun "DOG10" and the parameter codes 26, 27 and 28 for sender ID,
 * receiver ID and sent content. The request and the push mark these codes required, while the
 * response marks them optional and adds the remaining cash under code 17. Because the codes are
 * shared, a value read from one message lands under the same key in the others.
 */
using GameProtocol.Protocol;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;
using System;
using System.Collections.Generic;
namespace GameProtocol.DOG
{   
    public class DOG10_Push : PushBase
    {
        /// <summary>
        /// Flag is set to 0 after the base constructor has run, replacing anything the base
        /// assigned; both push constructors do this.
        /// </summary>
        public DOG10_Push(Dictionary<byte, object> dict) : base(dict) { this.Flag = 0; }
        public DOG10_Push() : base() { this.Flag = 0; }
        public override void SetCodeRun() { CodeRun = "DOG10"; }
        [DataMember(Code = (byte)26, IsOptional = false)] public long FromID { get; set; } // ID người gửi
        [DataMember(Code = (byte)27, IsOptional = false)]  public long ToID { get; set; } // ID người nhận
        [DataMember(Code = (byte)28, IsOptional = false)]  public string Action { get; set; } // Nội dung gửi
    }
    /// <summary>
    /// Nội dung gửi emoij
    /// </summary>
    public class DOG10_Request : RequestBase
    {
        public DOG10_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest) { }
        public DOG10_Request() : base() { }
        public override void SetCodeRun() { CodeRun = "DOG10"; }
        [DataMember(Code = (byte)26, IsOptional = false)]  public long FromID { get; set; }
        [DataMember(Code = (byte)27, IsOptional = false)]  public long ToID { get; set; }
        [DataMember(Code = (byte)28, IsOptional = false)]  public string Action { get; set; }
    }
    public class DOG10_Response : ResponseBase
    {
        /// <summary>
        /// Like the push, each response constructor forces Flag to 0 after base construction; the
        /// request constructors leave Flag as the base sets it.
        /// </summary>
        public DOG10_Response(Dictionary<byte, object> dict) : base(dict) { this.Flag = 0; }
        public DOG10_Response() : base() { this.Flag = 0; }
        public override void SetCodeRun() { CodeRun = "DOG10"; }
        [DataMember(Code = (byte)26, IsOptional = true)] public long FromID { get; set; } // ID người gửi
        [DataMember(Code = (byte)27, IsOptional = true)] public long ToID { get; set; } // ID người nhận
        [DataMember(Code = (byte)28, IsOptional = true)] public string Action { get; set; }
        /// <summary>
        /// CurrentCash uses code 17, outside the 26–28 range shared with the push and the request,
        /// so only the response carries it.
        /// </summary>
        [DataMember(Code = (byte)17, IsOptional = true)] public long CurrentCash { get; set; } // cash còn lại
    }
}
