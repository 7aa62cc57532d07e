/*
 * Connection lifecycle states numbered 0 to 7. A new field defaults to INIT.
 */
namespace Network
{
    public enum ClientState
    {
        INIT = 0,
        CONNECTING = 1,
        CONNECTED = 2,
        READY = 3,
        DISCONNECT=4,
        RECONNECTED=5,
        DEATH=6,
        CONNECT_FAIL=7
    }
}
