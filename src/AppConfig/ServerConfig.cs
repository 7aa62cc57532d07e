using System;
using System.IO;

namespace AppConfig
{
    /// <summary>
    /// Where the client connects. The lobby address is a setting: the environment variables
    /// GAME_SERVER_HOST and GAME_SERVER_PORT, else the lines "host=..." and "port=..." of the
    /// file server.cfg in the working directory, else 127.0.0.1:5055. GAMESERVER_HOST and
    /// GAMESERVER_PORT hold a game's own server while the client is switched to it (empty when
    /// on the lobby); PhotonClient.SetGameServerAddress sets them.
    /// </summary>
    public static class ServerConfig
    {
        public const string SETTINGS_FILE = "server.cfg";
        public const string DEFAULT_HOST = "127.0.0.1";
        public const int DEFAULT_PORT = 5055;

        public static string LOBBY_HOST = DEFAULT_HOST;
        public static int LOBBY_PORT = DEFAULT_PORT;

        public static string GAMESERVER_HOST = string.Empty;
        public static int GAMESERVER_PORT;

        /// <summary>
        /// Application name sent with Connect.
        /// </summary>
        public static string APP_NAME = "Lobby";

        /// <summary>
        /// Seconds between two jackpot updates (ATH8) on the home screen.
        /// </summary>
        public static float ATH8_UPDATE_JACKPOT_TIME = 5f;

        static ServerConfig()
        {
            Load();
        }

        /// <summary>
        /// Reads the lobby address again from the file and the environment.
        /// </summary>
        public static void Load()
        {
            string host = DEFAULT_HOST;
            string port = DEFAULT_PORT.ToString();
            if (File.Exists(SETTINGS_FILE))
            {
                foreach (string line in File.ReadAllLines(SETTINGS_FILE))
                {
                    int equals = line.IndexOf('=');
                    if (equals <= 0 || line.TrimStart().StartsWith("#"))
                    {
                        continue;
                    }
                    string key = line.Substring(0, equals).Trim().ToLowerInvariant();
                    string value = line.Substring(equals + 1).Trim();
                    if (key == "host")
                    {
                        host = value;
                    }
                    else if (key == "port")
                    {
                        port = value;
                    }
                }
            }
            host = Environment.GetEnvironmentVariable("GAME_SERVER_HOST") ?? host;
            port = Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? port;
            int number;
            LOBBY_HOST = string.IsNullOrEmpty(host) ? DEFAULT_HOST : host;
            LOBBY_PORT = int.TryParse(port, out number) && number > 0 && number < 65536 ? number : DEFAULT_PORT;
        }

        /// <summary>
        /// "host:port" of the server to connect to now: the game server if one is set, else the
        /// lobby.
        /// </summary>
        public static string CurrentAddress()
        {
            return string.IsNullOrEmpty(GAMESERVER_HOST)
                ? LOBBY_HOST + ":" + LOBBY_PORT
                : GAMESERVER_HOST + ":" + GAMESERVER_PORT;
        }
    }
}
