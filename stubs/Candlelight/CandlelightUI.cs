// Stand-in for the Candlelight UI library (Candlelight.UI): src only names the namespace in a using, so it holds one placeholder.
namespace Candlelight.UI
{
    internal static class CandlelightPlaceholder { }
}
