/*
 * Declares the UDT0 request, whose string members MessageBase sends under UDT parameter codes.
 * Each constructor and SetCodeRun sets CodeRun to "UDT0".
 */
using Photon.SocketServer;
using Photon.SocketServer.Rpc;
using GameProtocol;
using GameProtocol.Protocol;
using System;

namespace GameProtocol.UDT {

    /// <summary>
    /// Settings request: the client's distributor, device, language, platform and version, on
    /// which the server shapes UDT0_Response.
    /// </summary>
    [Serializable]
    public class UDT0_Request : RequestBase {

        /// <summary>
        /// The constructor body runs after the base, so CodeRun is "UDT0" whatever the incoming
        /// parameters held.
        /// </summary>
        public UDT0_Request(IRpcProtocol protocol, OperationRequest operationRequest) : base(protocol, operationRequest) {
            CodeRun = "UDT0";
        }

        public UDT0_Request() {
            CodeRun = "UDT0";
        }

        public override void SetCodeRun() {
            CodeRun = "UDT0";
        }

        /// <summary>
        /// The members marked required are written even when they are null.
        /// </summary>
        [DataMember(Code = (byte)UDT_ParameterCode.Version, IsOptional = false)]
        public string Version { get; set; }

        [DataMember(Code = (byte)UDT_ParameterCode.Platform, IsOptional = false)]
        public string Platform { get; set; }

        [DataMember(Code = (byte)UDT_ParameterCode.DeviceID, IsOptional = false)]
        public string DeviceID { get; set; }

        [DataMember(Code = (byte)UDT_ParameterCode.Language, IsOptional = false)]
        public string Language { get; set; }

        /// <summary>
        /// An optional member that is null is left out of the dictionary.
        /// </summary>
        [DataMember(Code = (byte)UDT_ParameterCode.Dbtor, IsOptional = true)]
        public string Dbtor { get; set; }
    }

}
