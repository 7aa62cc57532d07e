/*
 * Defines the SLF2 request and response. The request sends a required 32-bit Blind under code 10
 * and a byte array of Lines under code 21. The response returns the spin grid, FreeSpin,
 * IconBigwin, BigType, WinCash, a Bonus array, CurrentCash, Jackpot and the WinLines array, all
 * required. SetCodeRun writes "SLF2", and both response constructors assign CodeRun directly.
 */
using Photon.SocketServer.Rpc;
using System;
using System.Collections.Generic;
using GameProtocol.Protocol;

using DataInt16 = System.Int16;
using DataInt32 = System.Int32;
using DataInt64 = System.Int64;
using DataByte = System.Byte;
using DataFloat = System.Single;
using DataBool = System.Boolean;
using DataString = System.String;
using Photon.SocketServer;
/// <summary>
///  Code=SLF2 base=Request 
/// </summary>

namespace GameProtocol.SLF
{
    /// <summary>
    /// Each Lines entry is a byte, so line values range from 0 to 255.
    /// </summary>
    public class SLF2_Request : RequestBase
    {
		public SLF2_Request (IRpcProtocol protocol, OperationRequest operationRequest)
			: base(protocol, operationRequest)
		{
        }
        public SLF2_Request ()
		{ }

		#region implemented abstract members of RequestBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "SLF2";
		}
		#endregion


        //Phòng chơi
        [DataMember(Code = 10, IsOptional = false)]
        public DataInt32 Blind { get; set; }

        //Các dòng
        [DataMember(Code = 21, IsOptional = false)]
        public DataByte[] Lines { get; set; }

    }

    
    /// <summary>
    /// The nine members use distinct codes (13, 16, 25, 23, 15, 22, 17, 12, 18), since each code is
    /// a key in the byte-keyed parameter dictionary; a new member needs an unused code. MainSlots
    /// is jagged, so its rows may differ in length.
    /// </summary>
    public class SLF2_Response : ResponseBase
    {
        public SLF2_Response(Dictionary<byte, object> data)
            : base(data)
        { CodeRun = "SLF2"; }
        public SLF2_Response()
        { CodeRun = "SLF2"; }

		#region implemented abstract members of ResponseBase
		public override void SetCodeRun ()
		{
			this.CodeRun = "SLF2";
		}
		#endregion

        //Kết quả quay
        [DataMember(Code = 13, IsOptional = false)]
        public DataByte[][] MainSlots { get; set; }

        //Thêm bao nhieu lan quay
        [DataMember(Code = 16, IsOptional = false)]
        public DataByte FreeSpin { get; set; }

        //Icon thắng lớn
        [DataMember(Code = 25, IsOptional = false)]
        public DataInt32 IconBigwin { get; set; }

        //Loai thang lon
        [DataMember(Code = 23, IsOptional = false)]
        public DataByte BigType { get; set; }

        //Số tiền thưởng
        [DataMember(Code = 15, IsOptional = false)]
        public DataInt64 WinCash { get; set; }

        //Số tiền thưởng
        [DataMember(Code = 22, IsOptional = false)]
        public DataInt64[] Bonus { get; set; }

        //Tiền cuối cùng
        [DataMember(Code = 17, IsOptional = false)]
        public DataInt64 CurrentCash { get; set; }

        //Jackpot
        [DataMember(Code = 12, IsOptional = false)]
        public DataInt64 Jackpot { get; set; }

        //Các dòng thắng
        [DataMember(Code = 18, IsOptional = false)]
        public Slot5WinLine[] WinLines { get; set; }

    }
}
