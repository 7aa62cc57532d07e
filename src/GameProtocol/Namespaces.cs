// Namespaces of the shared protocol library that files import with `using`; nothing in them is
// needed on the client, so they are declared empty here and the using lines stay as they are.
namespace GameProtocol.BAC { }
namespace GameProtocol.BOX { }
namespace GameProtocol.CHAT { }
namespace GameProtocol.CHD { }
namespace GameProtocol.Controller { }
namespace GameProtocol.Data { }
namespace GameProtocol.EXC { }
namespace GameProtocol.FOG { }
namespace GameProtocol.IM { }
namespace GameProtocol.LOG { }
namespace GameProtocol.NOT { }
namespace GameProtocol.Rpc { }
namespace GameProtocol.TAC { }
namespace GameProtocol.TOP { }
namespace GameProtocol.USR { }
namespace GameProtocol.cmd { }
