/*
 * Two modes, NORMAL (0, the default) and HARDLY (1).
 */
namespace Network
{
    public enum Config
    {
        NORMAL = 0,
        HARDLY = 1
    }
}
