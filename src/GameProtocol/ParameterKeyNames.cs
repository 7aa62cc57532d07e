// Older names of the modules' parameter-code enums, as the MSG, MPK and PAY messages write them.
global using RequestKeyMSG = GameProtocol.MSG.MSG_ParameterCode;
global using ResponseKeyMSG = GameProtocol.MSG.MSG_ParameterCode;
global using ResponseKeyMPK = GameProtocol.MPK.MPK_ParameterCode;
global using RequestKeyPAY = GameProtocol.PAY.PAY_ParameterCode;
global using ResponseKeyPAY = GameProtocol.PAY.PAY_ParameterCode;
