/*
 * Three poses numbered 0 to 2. Setup is the default.
 */
namespace Spine
{
    public enum MixPose
    {
        Setup,
        Current,
        CurrentLayered
    }
}
