// Stand-in for the game server (console program): answers requests from a script; it holds no game rules and is not the real server.
//
// Run:  dotnet run --project stubs/GameServer -- SCRIPT.json
// It listens where the client connects (AppConfig.ServerConfig: GAME_SERVER_HOST / GAME_SERVER_PORT,
// else server.cfg, else 127.0.0.1:5055) and speaks stubs/Photon's frames.
//
// The script is a JSON object keyed by code run. Each entry gives the reply's fields by property
// name of the project's own *_Response class (custom types as objects, arrays as arrays, enums as
// numbers); the reply echoes the request's id (SenderId) and code run. "pushes" are sent after the
// reply, each built from the *_Push class of its CodeRun (else *_Response). An array of entries
// answers the 1st, 2nd, ... request of that code run, and its last entry repeats. "noreply": true
// sends nothing. "class": "TCC6_Response" builds the reply from that message class instead (a request
// answered in another message's layout, e.g. the Bau Cua x2 bet). A code run missing from the script
// gets an empty reply (id and code run only).
// The file is read again whenever it changes. Example:
//   {
//     "UDT0": { "reply": { "LatestVersion": "4.0.2", "BundleUrl": "bundles", "IsEpicCard": 1, "GooglePurchase": [] } },
//     "ATH0": [ { "reply": { "ErrorCode": 1, "ErrorMsg": "wrong password" } },
//               { "reply": { "UserId": 7, "Nickname": "bob", "Cash": 1000, "Session": "s1" },
//                 "pushes": [ { "CodeRun": "ACC5", "fields": { "Cash": 1500 } } ] } ]
//   }
// Console: `push CODERUN {fields}` sends a push to every client, `drop` closes every client's
// connection (the client then reconnects), `quit` stops the server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using AppConfig;
using ExitGames.Client.Photon;
using GameProtocol.Protocol;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class Program
    {
        private static readonly Dictionary<string, Type> messages = new Dictionary<string, Type>();
        private static readonly Dictionary<string, int> asked = new Dictionary<string, int>();
        private static readonly List<TcpClient> clients = new List<TcpClient>();
        private static readonly object scriptLock = new object();
        private static readonly JsonSerializer json = JsonSerializer.Create(new JsonSerializerSettings { MissingMemberHandling = MissingMemberHandling.Error });
        private static string scriptPath;
        private static DateTime scriptTime;
        private static JObject script = new JObject();

        public static int Main(string[] args)
        {
            scriptPath = args.Length > 0 ? args[0] : null;
            if (scriptPath != null && !File.Exists(scriptPath))
            {
                Console.Error.WriteLine("script not found: " + scriptPath);
                return 1;
            }
            LoadTypes();
            ReloadScript();
            IPAddress address;
            if (!IPAddress.TryParse(ServerConfig.LOBBY_HOST, out address))
            {
                address = Dns.GetHostAddresses(ServerConfig.LOBBY_HOST)[0];
            }
            var listener = new TcpListener(address, ServerConfig.LOBBY_PORT);
            listener.Start();
            Console.WriteLine("game server on " + address + ":" + ServerConfig.LOBBY_PORT + (scriptPath == null ? " (no script)" : " with " + scriptPath));
            var accept = new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    client.NoDelay = true;
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            });
            accept.IsBackground = true;
            accept.Start();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Command(line.Trim());
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>
        /// Registers every custom wire type (a class with static RegisterType, Serialize and
        /// Desserialize) and indexes every message class by name.
        /// </summary>
        private static void LoadTypes()
        {
            var types = new List<Type>(typeof(MessageBase).Assembly.GetTypes());
            types.Sort((a, b) => string.CompareOrdinal(a.FullName, b.FullName));
            foreach (Type type in types)
            {
                PropertyInfo code = type.GetProperty("RegisterType", BindingFlags.Public | BindingFlags.Static);
                MethodInfo write = type.GetMethod("Serialize", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(object) }, null);
                MethodInfo read = type.GetMethod("Desserialize", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(byte[]) }, null);
                if (code != null && code.PropertyType == typeof(byte) && write != null && read != null)
                {
                    byte value = (byte)code.GetValue(null, null);
                    if (!Protocol.RegisterType(type, value, o => (byte[])write.Invoke(null, new[] { o }), b => read.Invoke(null, new object[] { b })))
                    {
                        Console.WriteLine("note: " + type.FullName + " not registered, code " + value + " or type already taken");
                    }
                }
                if (typeof(MessageBase).IsAssignableFrom(type) && !type.IsAbstract && !messages.ContainsKey(type.Name))
                {
                    messages[type.Name] = type;
                }
            }
            // A class also answers under its own code run (SLT0_Response is the "JKP0" reply).
            foreach (Type type in new List<Type>(messages.Values))
            {
                try
                {
                    MessageBase message = Create(type, "");
                    message.SetCodeRun();
                    string key = message.CodeRun + type.Name.Substring(type.Name.LastIndexOf('_'));
                    if (!string.IsNullOrEmpty(message.CodeRun) && !messages.ContainsKey(key)) messages[key] = type;
                }
                catch (Exception) { }
            }
        }

        private static void ReloadScript()
        {
            if (scriptPath == null || File.GetLastWriteTimeUtc(scriptPath) == scriptTime)
            {
                return;
            }
            try
            {
                scriptTime = File.GetLastWriteTimeUtc(scriptPath);
                script = JObject.Parse(File.ReadAllText(scriptPath));
                Console.WriteLine("script loaded: " + string.Join(", ", new List<string>(Keys(script))));
            }
            catch (Exception e)
            {
                Console.WriteLine("script error (kept the previous one): " + e.Message);
            }
        }

        private static IEnumerable<string> Keys(JObject obj)
        {
            foreach (KeyValuePair<string, JToken> pair in obj)
            {
                yield return pair.Key;
            }
        }

        private static void Serve(TcpClient client)
        {
            lock (clients)
            {
                clients.Add(client);
            }
            Console.WriteLine("client connected: " + client.Client.RemoteEndPoint);
            try
            {
                byte[] frame;
                while ((frame = Protocol.ReadFrame(client.GetStream())) != null)
                {
                    Message request = Protocol.Deserialize(frame);
                    if (request.Kind == Message.Request)
                    {
                        Answer(client, request);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("client error: " + e.Message);
            }
            lock (clients)
            {
                clients.Remove(client);
            }
            client.Close();
            Console.WriteLine("client gone");
        }

        private static void Answer(TcpClient client, Message request)
        {
            object codeRun, senderId;
            request.Parameters.TryGetValue((byte)ParameterCode.CodeRun, out codeRun);
            request.Parameters.TryGetValue((byte)ParameterCode.SenderId, out senderId);
            string code = codeRun as string ?? string.Empty;
            Console.WriteLine("<- " + code + " #" + senderId + " " + Show(request.Parameters));
            JObject entry;
            lock (scriptLock)
            {
                ReloadScript();
                entry = Entry(code);
            }
            if (entry != null && entry.Value<bool?>("noreply") == true)
            {
                return;
            }
            Dictionary<byte, object> reply = Build(code, "_Response", "_Push", entry == null ? null : entry["reply"] as JObject, entry == null ? null : entry.Value<string>("class"));
            if (senderId != null)
            {
                reply[(byte)ParameterCode.SenderId] = senderId;
            }
            Send(client, new Message { Kind = Message.Response, Code = request.Code, Parameters = reply });
            Console.WriteLine("-> " + code + " #" + senderId + " " + Show(reply));
            JArray pushes = entry == null ? null : entry["pushes"] as JArray;
            if (pushes != null)
            {
                foreach (JToken push in pushes)
                {
                    Push(client, (string)push["CodeRun"], push["fields"] as JObject);
                }
            }
        }

        private static JObject Entry(string code)
        {
            JToken token = script[code];
            if (token is JArray && ((JArray)token).Count > 0)
            {
                int count;
                asked.TryGetValue(code, out count);
                asked[code] = count + 1;
                return ((JArray)token)[Math.Min(count, ((JArray)token).Count - 1)] as JObject;
            }
            return token as JObject;
        }

        /// <summary>
        /// The wire dictionary of the code run's message class with the given fields set by
        /// property name; the class's own conversion (MessageBase.ToDictionary) makes it.
        /// </summary>
        private static Dictionary<byte, object> Build(string code, string suffix, string otherSuffix, JObject fields, string className = null)
        {
            string name = code.Replace('-', '_');
            Type type;
            if (className != null ? !messages.TryGetValue(className, out type) : !messages.TryGetValue(name + suffix, out type) && !messages.TryGetValue(name + otherSuffix, out type))
            {
                Console.WriteLine("!! no message class " + (className ?? "for " + code) + "; sending only the code run");
                return new Dictionary<byte, object> { { (byte)ParameterCode.CodeRun, code } };
            }
            MessageBase message = Create(type, code);
            if (fields != null)
            {
                try
                {
                    json.Populate(fields.CreateReader(), message);
                }
                catch (Exception e)
                {
                    Console.WriteLine("!! script fields for " + type.Name + ": " + e.Message);
                }
            }
            message.CodeRun = code;
            return message.ToDictionary();
        }

        private static MessageBase Create(Type type, string code)
        {
            foreach (ConstructorInfo constructor in type.GetConstructors())
            {
                ParameterInfo[] parameters = constructor.GetParameters();
                var args = new object[parameters.Length];
                bool usable = true;
                for (int i = 0; i < parameters.Length && usable; i++)
                {
                    if (parameters[i].ParameterType == typeof(Dictionary<byte, object>))
                    {
                        args[i] = new Dictionary<byte, object>();
                    }
                    else if (parameters[i].ParameterType == typeof(string))
                    {
                        args[i] = code;
                    }
                    else
                    {
                        usable = false;
                    }
                }
                if (usable)
                {
                    return (MessageBase)constructor.Invoke(args);
                }
            }
            throw new InvalidOperationException(type.Name + " has no constructor the server can use");
        }

        private static void Push(TcpClient client, string code, JObject fields)
        {
            if (string.IsNullOrEmpty(code))
            {
                Console.WriteLine("!! a push without CodeRun");
                return;
            }
            Dictionary<byte, object> data = Build(code, "_Push", "_Response", fields);
            Send(client, new Message { Kind = Message.Event, Code = 0, Parameters = data });
            Console.WriteLine("=> push " + code + " " + Show(data));
        }

        private static void Send(TcpClient client, Message message)
        {
            try
            {
                byte[] payload = Protocol.Serialize(message);
                lock (client)
                {
                    Protocol.WriteFrame(client.GetStream(), payload);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("!! send failed: " + e.Message);
            }
        }

        private static void Command(string line)
        {
            string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            TcpClient[] targets;
            lock (clients)
            {
                targets = clients.ToArray();
            }
            if (parts.Length >= 2 && parts[0] == "push")
            {
                JObject fields;
                try
                {
                    fields = parts.Length > 2 ? JObject.Parse(parts[2]) : null;
                }
                catch (Exception e)
                {
                    Console.WriteLine("!! bad fields: " + e.Message);
                    return;
                }
                foreach (TcpClient client in targets)
                {
                    Push(client, parts[1], fields);
                }
                if (targets.Length == 0)
                {
                    Console.WriteLine("no client connected");
                }
            }
            else if (line == "drop")
            {
                foreach (TcpClient client in targets)
                {
                    client.Close();
                }
            }
            else if (line == "quit")
            {
                Environment.Exit(0);
            }
            else if (line.Length > 0)
            {
                Console.WriteLine("commands: push CODERUN {fields} | drop | quit");
            }
        }

        private static string Show(Dictionary<byte, object> data)
        {
            try
            {
                return JsonConvert.SerializeObject(data);
            }
            catch (Exception)
            {
                return "(" + data.Count + " values)";
            }
        }
    }
}
