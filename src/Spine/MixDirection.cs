/*
 * Two directions: In (0, the default) and Out (1).
 */
namespace Spine
{
    public enum MixDirection
    {
        In,
        Out
    }
}
