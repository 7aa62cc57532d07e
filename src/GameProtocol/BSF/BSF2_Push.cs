/*
 * Defines the BSF2 push with five required members: Nickname, CurrentCash, TotalBet, CashBet and a
 * one-byte SlotId. CashBet and SlotId use the same BSF parameter codes as in the BSF2 request.
 * Both constructors and SetCodeRun set CodeRun to "BSF2".
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;
using ParameterCode = GameProtocol.BSF.BSF_ParameterCode;

namespace GameProtocol.BSF
{
    public class BSF2_Push : PushBase
    {
        public BSF2_Push(Dictionary<byte, object> dict) : base(dict)
        {
            CodeRun = "BSF2";
        }

        public BSF2_Push() { CodeRun = "BSF2"; }

        public override void SetCodeRun()
        {
            CodeRun = "BSF2";
        }
		
		[DataMember(Code = (byte)ParameterCode.Nickname, IsOptional = false)]
        public string Nickname { get; set; }

		[DataMember(Code = (byte)ParameterCode.CurrentCash, IsOptional = false)]
        public long CurrentCash { get; set; }

		[DataMember(Code = (byte)ParameterCode.TotalBet, IsOptional = false)]
        public long TotalBet { get; set; }

		[DataMember(Code = (byte)ParameterCode.CashBet, IsOptional = false)]
        public long CashBet { get; set; }

		/// <summary>
		/// SlotId is a byte, so slot numbers range from 0 to 255.
		/// </summary>
		[DataMember(Code = (byte)ParameterCode.SlotID, IsOptional = false)]
        public byte SlotId { get; set; }

    }
}
