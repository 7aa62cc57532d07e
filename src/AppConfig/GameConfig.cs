namespace AppConfig
{
    public class GameConfig
    {
        #region ConstantValue
        public class ConstantValue
        {
            public const int NUM_THREAD_DATA = 5;
        }
        #endregion

        #region RequestCode
        /// <summary>
        /// Values are static readonly rather than const, so callers read them at runtime and
        /// changing one needs no rebuild of the code that uses it.
        /// </summary>
        public class RequestCode
        {
            public static readonly string ATH = "ATH"; // Get connection hash
            public static readonly string ACC = "ACC"; //Kiem tra toi khoan truoc khi dang ki
            public static readonly string CRT = "CRT"; //DangKi tk
            public static readonly string PNG = "PNG"; //Ping
            public static readonly string UDT = "UDT"; // Lay thong tin cua tk sau khi dang ki
            public static readonly string LGI = "LGI"; //Login
            public static readonly string LOB = "LOB"; //thoat game
            public static readonly string MSG = "MSG"; //nhan tien nap the DVC, Báo cáo dịch vụ
            public static readonly string CMN = "CMN"; // Chọn game để vào
            public static readonly string SBI = "SBI"; // Menu nạp tiền
            public static readonly string COT = "COT"; // Chi tiết xổ số miền nam miền bắc
            public static readonly string TRY = "TRY"; // Thử Bắn Cá
            public static readonly string GME = "GME"; // Game chuyển bàn
            public static readonly string FRI = "FRI"; // Gửi yêu cầu kết bạn
            public static readonly string MON = "MON"; // Lấy thông tin tiền
            public static readonly string BSF = "BSF"; // Tỷ lệ của Game
            public static readonly string DOG = "DOG"; // Telegram BOT

            // Sự kiện
            public static readonly string RAD = "RAD"; // Vòng quay
        }
        #endregion

        #region DataDispatcher
        /// <summary>
        /// Keys are matched as exact, case-sensitive strings.
        /// </summary>
        public class KeyDatadispatcher
        {
            public static readonly string HOME = "Home";
            public static readonly string INGAME = "InGame";
            public static readonly string LOGOUT = "LogOut";
            public static readonly string TABLEID = "TableId";
            public static readonly string BUNDLE_URL = "BundleUrl";
            public static readonly string LATEST_VERSION = "LatestVersion";
            public static readonly string HOTLINE = "Hotline";
            public static readonly string POLICY = "Policy";
            
            public static readonly string BRAVATIA_IMG = "BravaTiaImage";
            public static readonly string BRAVATIA_URL = "BravaTiaUrl";
            public static readonly string FANPAGE_URL = "FanpageUrl";
        }
        #endregion

        #region GamePlayMode
        public class GamePlayMode
        {
            /// <summary>
            /// REVIEW has no explicit value, so it takes 2, one after NORMAL.
            /// </summary>
            public enum PlayMode
            {
                TRIAL = 0,
                NORMAL = 1,
                REVIEW
            }

            /// <summary>
            /// Shared static; until something assigns it, it holds 0, which is TRIAL.
            /// </summary>
            public static PlayMode CURRENT_PLAY_MODE;
        }
        #endregion

        #region GameID
        public enum PopupDefine
        {
            IMAGE = 0,
            WEB = 1,
            TEXT = 2,
        }
        /// <summary>
        /// These are const, so their values are compiled into callers. The string, not the member
        /// name, is what matters: TREN_DUOI is "MINI_TAIXIU" and GREYHOUND_RACING is "RACING_DOG".
        /// </summary>
        public class GameID
        {
            // Game bắn cá
            public const string ANGRY_BIRD = "SLOT3";
            public const string POKEMON = "SLOT5";


            public const string CAO_THAP = "CAO_THAP";
            public const string COCK_FIGHTING = "COCK_FIGHTING";
            public const string DARK_CHESS = "DARK_CHESS";
            public const string DOG_RACING = "DOG_RACING";
            public const string FOOTBALL = "FOOTBALL";
            public const string HORSE_RACING = "HORSE_RACING";
            public const string MINI_POKER = "MINI_POKER";
            public const string SHOOT_FISH = "SHOOT_FISH";
            public const string TAI_XIU = "TAI_XIU";
            public const string XOSO = "XOSO";
            public const string TREN_DUOI = "MINI_TAIXIU";
            public const string LONG_PHUNG = "LONG_PHUNG";
            public const string TOM_CUA_CA = "TOM_CUA_CA";
            public const string BAN_CA = "BAN_CA";
            public const string GREYHOUND_RACING = "RACING_DOG";
            /// <summary>
            /// Starts empty and is shared by every screen until a game assigns it.
            /// </summary>
            public static string CURRENT_GAME_ID = string.Empty;
        }
        #endregion
    }
}
