using System;
using ExitGames.Client.Photon;
using GameProtocol.Protocol;
using Listener;

namespace Network
{
    /// <summary>
    /// What screens call to use the connection; PhotonClient does the work.
    /// </summary>
    public class Network
    {
        public static void StartNetwork()
        {
            PhotonClient.Instance.Connect();
        }

        /// <summary>
        /// Closes the connection on purpose: no Disconnect broadcast and no reconnect follow.
        /// </summary>
        public static void StopNetwork()
        {
            PhotonClient.Instance.Disconnect();
        }

        public static bool IsNetworkConnected()
        {
            return PhotonClient.Instance.IsConnected;
        }

        /// <summary>
        /// Sends the request with the listener's hash as request id (SenderId); the reply that
        /// echoes it runs the listener's handler as a coroutine. A null listener sends without
        /// waiting for a reply.
        /// </summary>
        public static void SendOperation(MessageBase request, DataListener listener)
        {
            PhotonClient.Instance.Send(request, listener);
        }

        /// <summary>
        /// Registers a custom wire type under its code; false when the type or code is taken.
        /// </summary>
        public static bool RegisterPhotonObject(Type customType, byte code, SerializeMethod serializeMethod, DeserializeMethod constructor)
        {
            return PhotonPeer.RegisterType(customType, code, serializeMethod, constructor);
        }

        /// <summary>
        /// Forgets the replies still awaited for requests whose code run starts with the given
        /// code (for example "BSF"), so they no longer reach a screen that has left.
        /// </summary>
        public static void RemoveSequenceCode(string requestCode)
        {
            PhotonClient.Instance.RemovePending(requestCode);
        }
    }
}
