// Namespaces that the Tai Xiu files import with `using` and that hold nothing the client needs, so they
// are declared empty here and the using lines stay as they are.
namespace Controller.Home.CharacterInfo { }
namespace CustomEventListener { }
namespace Manager.MsgShow { }
namespace Utilities.Common { }
namespace View.GamePlay.Domino { }
