/*
 * Defines the BSF3 push with four required arrays: losing and winning slot bytes, SlotPayCash
 * entries and PlayerWinLose entries. Its constructors set Flag to 0 and do not assign CodeRun, so
 * SetCodeRun assigns "BSF3".
 */
using GameProtocol.Protocol;
using Photon.SocketServer.Rpc;
using System.Collections.Generic;
using ParameterCode = GameProtocol.BSF.BSF_ParameterCode;

namespace GameProtocol.BSF
{
    public class BSF3_Push : PushBase
    {
        public BSF3_Push(Dictionary<byte, object> dict) : base(dict)
        {
            Flag = 0;
        }

        public BSF3_Push() { Flag = 0; }

        public override void SetCodeRun()
        {
            CodeRun = "BSF3";
        }

		/// <summary>
		/// Each entry in LoseSlots and WinSlots is one byte, so slot values range from 0 to 255.
		/// </summary>
		[DataMember(Code = (byte)ParameterCode.LoseSlots, IsOptional = false)]
        public byte[] LoseSlots { get; set; }

		[DataMember(Code = (byte)ParameterCode.WinSlots, IsOptional = false)]
        public byte[] WinSlots { get; set; }

		[DataMember(Code = (byte)ParameterCode.MoneyPaySlots, IsOptional = false)]
        public SlotPayCash[] MoneyPaySlots { get; set; }

		[DataMember(Code = (byte)ParameterCode.Player, IsOptional = false)]
        public PlayerWinLose[] Players { get; set; }
    }
}
