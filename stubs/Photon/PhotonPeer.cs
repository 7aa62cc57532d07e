// Stand-in for the Photon client library (ExitGames.Client.Photon.PhotonPeer): a TCP peer speaking Protocol's frames; not the real library.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace ExitGames.Client.Photon
{
    public delegate byte[] SerializeMethod(object customObject);

    public delegate object DeserializeMethod(byte[] serializedCustomObject);

    public enum ConnectionProtocol : byte
    {
        Udp = 0,
        Tcp = 1
    }

    public enum DebugLevel : byte
    {
        OFF = 0,
        ERROR = 1,
        WARNING = 2,
        INFO = 3,
        ALL = 5
    }

    public enum StatusCode
    {
        ExceptionOnConnect = 1023,
        Connect = 1024,
        Disconnect = 1025,
        Exception = 1026,
        DisconnectByServer = 1041
    }

    public enum PeerStateValue : byte
    {
        /// <summary>
        /// The real enum also has Disconnecting and InitializingApplication states, which this stub
        /// never reports.
        /// </summary>
        Disconnected = 0,
        Connecting = 1,
        Connected = 3
    }

    public interface IPhotonPeerListener
    {
        void DebugReturn(DebugLevel level, string message);

        void OnOperationResponse(OperationResponse operationResponse);

        void OnStatusChanged(StatusCode statusCode);

        void OnEvent(EventData eventData);
    }

    public class OperationResponse
    {
        public byte OperationCode;
        public short ReturnCode;
        public string DebugMessage;
        public Dictionary<byte, object> Parameters;
    }

    public class EventData
    {
        public byte Code;
        public Dictionary<byte, object> Parameters;
    }

    /// <summary>
    /// Connects over TCP to "host:port". A background thread connects and reads frames; every
    /// callback (status changes, responses, events) runs inside Service() on the caller's thread.
    /// Status order: Connect, or ExceptionOnConnect; later DisconnectByServer or Exception, then
    /// Disconnect. Disconnect() drops whatever the old connection still had queued.
    /// </summary>
    public class PhotonPeer
    {
        private readonly IPhotonPeerListener listener;
        private readonly ConcurrentQueue<KeyValuePair<int, Action>> incoming = new ConcurrentQueue<KeyValuePair<int, Action>>();
        private readonly object sendLock = new object();
        private TcpClient client;
        private NetworkStream stream;
        private int generation;

        /// <summary>
        /// protocolType is ignored and the peer always uses TCP. The real Photon peer also speaks
        /// UDP.
        /// </summary>
        public PhotonPeer(IPhotonPeerListener listener, ConnectionProtocol protocolType)
        {
            this.listener = listener;
            DebugOut = DebugLevel.ERROR;
        }

        public DebugLevel DebugOut { get; set; }

        public PeerStateValue PeerState { get; private set; }

        public static bool RegisterType(Type customType, byte code, SerializeMethod serializeMethod, DeserializeMethod constructor)
        {
            return Protocol.RegisterType(customType, code, serializeMethod, constructor);
        }

        /// <summary>
        /// applicationName is ignored. The real Photon peer sends it to the server to pick the
        /// application.
        /// </summary>
        public virtual bool Connect(string serverAddress, string applicationName)
        {
            int colon = serverAddress == null ? -1 : serverAddress.LastIndexOf(':');
            int port;
            if (PeerState != PeerStateValue.Disconnected || colon <= 0 || !int.TryParse(serverAddress.Substring(colon + 1), out port))
            {
                Debug(DebugLevel.ERROR, "Connect refused: peer busy or address '" + serverAddress + "' is not host:port");
                return false;
            }
            string host = serverAddress.Substring(0, colon);
            PeerState = PeerStateValue.Connecting;
            int id;
            lock (sendLock)
            {
                id = ++generation;
            }
            var thread = new Thread(() => Run(host, port, id));
            thread.IsBackground = true;
            thread.Start();
            return true;
        }

        public virtual void Disconnect()
        {
            // The state becomes Disconnected at once and the Disconnect status comes on the next
            // Service(). The real peer passes through Disconnecting first.
            if (PeerState == PeerStateValue.Disconnected)
            {
                return;
            }
            int id = Close();
            incoming.Enqueue(new KeyValuePair<int, Action>(id, () => listener.OnStatusChanged(StatusCode.Disconnect)));
        }

        /// <summary>
        /// Runs the queued callbacks; call it every frame.
        /// </summary>
        public virtual void Service()
        {
            KeyValuePair<int, Action> item;
            // Only received callbacks are delivered here. The real Service also sends the queued
            // outgoing commands, but OpCustom here writes to the socket at once.
            while (incoming.TryDequeue(out item))
            {
                if (item.Key == generation)
                {
                    item.Value();
                }
            }
        }

        /// <summary>
        /// Sends one operation; false when not connected or the socket fails. Parameters of a type
        /// the wire cannot carry throw NotSupportedException.
        /// </summary>
        public virtual bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable)
        {
            if (PeerState != PeerStateValue.Connected)
            {
                Debug(DebugLevel.ERROR, "OpCustom " + customOpCode + " while not connected");
                return false;
            }
            // sendReliable is ignored and every operation goes over TCP.
            byte[] payload = Protocol.Serialize(new Message { Kind = Message.Request, Code = customOpCode, Parameters = customOpParameters });
            try
            {
                lock (sendLock)
                {
                    Protocol.WriteFrame(stream, payload);
                }
                return true;
            }
            catch (Exception e)
            {
                Lost(StatusCode.Exception, e.Message);
                return false;
            }
        }

        private void Run(string host, int port, int id)
        {
            var tcp = new TcpClient();
            NetworkStream network;
            try
            {
                tcp.NoDelay = true;
                tcp.Connect(host, port);
                network = tcp.GetStream();
            }
            catch (Exception e)
            {
                tcp.Close();
                Enqueue(id, () =>
                {
                    PeerState = PeerStateValue.Disconnected;
                    Debug(DebugLevel.ERROR, "connect to " + host + ":" + port + " failed: " + e.Message);
                    listener.OnStatusChanged(StatusCode.ExceptionOnConnect);
                });
                return;
            }
            lock (sendLock)
            {
                if (id != generation)
                {
                    tcp.Close();
                    return;
                }
                client = tcp;
                stream = network;
            }
            Enqueue(id, () =>
            {
                PeerState = PeerStateValue.Connected;
                listener.OnStatusChanged(StatusCode.Connect);
            });
            try
            {
                byte[] frame;
                while ((frame = Protocol.ReadFrame(network)) != null)
                {
                    byte[] payload = frame;
                    Enqueue(id, () => Dispatch(payload));
                }
                Enqueue(id, () => Lost(StatusCode.DisconnectByServer, "server closed the connection"));
            }
            catch (Exception e)
            {
                Enqueue(id, () => Lost(StatusCode.Exception, e.Message));
            }
        }

        private void Dispatch(byte[] payload)
        {
            Message message;
            try
            {
                message = Protocol.Deserialize(payload);
            }
            catch (Exception e)
            {
                Debug(DebugLevel.ERROR, "dropped a frame that does not read: " + e.Message);
                return;
            }
            if (message.Kind == Message.Response)
            {
                listener.OnOperationResponse(new OperationResponse { OperationCode = message.Code, ReturnCode = message.ReturnCode, DebugMessage = message.DebugMessage, Parameters = message.Parameters });
            }
            else if (message.Kind == Message.Event)
            {
                listener.OnEvent(new EventData { Code = message.Code, Parameters = message.Parameters });
            }
        }

        private void Lost(StatusCode status, string reason)
        {
            if (PeerState == PeerStateValue.Disconnected)
            {
                return;
            }
            Close();
            Debug(DebugLevel.WARNING, "connection lost: " + reason);
            listener.OnStatusChanged(status);
            listener.OnStatusChanged(StatusCode.Disconnect);
        }

        /// <summary>
        /// Closes the socket and starts a new generation, so the old connection's queued
        /// callbacks are dropped; returns the new generation.
        /// </summary>
        private int Close()
        {
            PeerState = PeerStateValue.Disconnected;
            lock (sendLock)
            {
                if (client != null)
                {
                    client.Close();
                }
                client = null;
                stream = null;
                return ++generation;
            }
        }

        private void Enqueue(int id, Action action)
        {
            incoming.Enqueue(new KeyValuePair<int, Action>(id, action));
        }

        private void Debug(DebugLevel level, string message)
        {
            if (level <= DebugOut)
            {
                listener.DebugReturn(level, message);
            }
        }
    }
}
