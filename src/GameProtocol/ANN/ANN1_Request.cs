/*
 * Request for ANN1 with one required byte category ID under key 10. Its only constructor is
 * parameterless and assigns nothing; SetCodeRun sets ANN1.
 */
using System;
using Photon.SocketServer;
using Photon.SocketServer.Rpc;
using GameProtocol.Protocol;

namespace GameProtocol.ANN
{
    public class ANN1_Request : RequestBase
    {
        public ANN1_Request()
        {
        }

        public override void SetCodeRun()
        {

            CodeRun = "ANN1";
        }

        /// <summary> 
        ///CateId 
        ///***
        ///Byte
        ///Danh sách Announcements của category
        ///*** 
        ///</summary> 
        [DataMember(Code = (byte)10, IsOptional = false)]
        public byte CateId { get; set; }
    }
}
