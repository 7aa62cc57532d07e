// Stand-in for the Boomlagoon JSON library (Boomlagoon.JSON): src only names the namespace in a using, so it holds one placeholder.
namespace Boomlagoon.JSON
{
    internal static class BoomlagoonPlaceholder { }
}
