// Namespaces that AccountBoxController imports with `using` and that hold nothing the client needs, so
// they are declared empty here and the using lines stay as they are.
namespace Chat { }
namespace BrareVo.Common { }
namespace BrareVo.Notification { }
