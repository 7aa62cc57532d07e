/*
 * Holds the client's process-wide static state as nested static classes: the signed-in user's
 * profile and cached login data, build and distribution settings, device identifiers, the
 * localized string table and the loaded sound effects. InitClient restores user, software and
 * hardware state in that order, while the string table and the sounds are started separately
 * through InitLanguage and InitSound. Setters for values that must survive a restart write
 * straight to PlayerPrefs and save, so assigning them also persists them, while the other fields
 * live only in memory. A few static helpers call into Android through Unity's JNI wrappers and a
 * Java helper class.
 */
using GameProtocol;
using org.json;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using System.Linq;

namespace AppConfig
{
    public class ClientConfig
    {
        //--------------------------------------------------
        //-------------FOR ANDROID ONLY---------------------
        public static GameProtocol.PAY.Product[] iapProducts;

        /// <summary>
        /// Gets the running activity from Unity's UnityPlayer class and passes it to the static
        /// Java method GetDeviceAccount of com.library.ActivityAction, returning that method's
        /// string result unchanged.
        /// </summary>
        public static string GetDeviceAccount()
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                using (AndroidJavaClass move = new AndroidJavaClass("com.library.ActivityAction"))
                {
                    return move.CallStatic<string>("GetDeviceAccount", jo);
                }
            }
        }

        /// <summary>
        /// With forceQuit set, Unity's own Application.Quit ends the app; otherwise the current
        /// activity goes to the Java helper's QuitApplication, and how the app then closes is up to
        /// that Java method.
        /// </summary>
        public static void QuitApplication(bool forceQuit)
        {
            if (forceQuit == true)
            {
                Application.Quit();
            }
            else
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                    using (AndroidJavaClass move = new AndroidJavaClass("com.library.ActivityAction"))
                    {
                        move.CallStatic("QuitApplication", jo);
                    }
                }
            }
        }
        //--------------------------------------------------

        public static bool UseLobby = true; // the racing table plays over the game connection (Model.Network.SocketClientLobby)

        #region Client Config
        /// <summary>
        /// Restores user profile, build settings and device identifiers in that order; language and
        /// sound are not started here and need their own init calls.
        /// </summary>
        public static void InitClient()
        {
            UserInfo.InitUserInfo();
            SoftWare.InitSoftWare();
            HardWare.InitHardWare();
        }

        public class RuntimeVariables
        {
            /// <summary>
            /// Not persisted, so it starts false on every launch until some code sets it.
            /// </summary>
            public static bool IS_APP_FIRST_RUN = false;
        }

        /// <summary>
        /// Key names and helpers for PlayerPrefs entries; LANGUAGE is public because the Language
        /// class reads and writes it.
        /// </summary>
        public class PlayerPrefKey
        {
            /// <summary>
            /// A null argument stores an empty string instead of deleting the key; no
            /// PlayerPrefs.Save call follows, so the value reaches disk on the next Save or when
            /// Unity writes prefs at quit.
            /// </summary>
            public static void SetIAPGoogleData(IAPGoogleData iAPGoogleData)
            {
                if (iAPGoogleData == null)
                {
                    PlayerPrefs.SetString(IAP_GOOGLE_DATA, string.Empty);
                }
                else
                {
                    PlayerPrefs.SetString(IAP_GOOGLE_DATA, JsonUtility.ToJson(iAPGoogleData));
                }
            }

            /// <summary>
            /// Reads the stored string, or an empty string when the key is absent, and hands it to
            /// JsonUtility without further checks.
            /// </summary>
            public static IAPGoogleData GetIAPGoogleData()
            {
                return JsonUtility.FromJson<IAPGoogleData>(PlayerPrefs.GetString(IAP_GOOGLE_DATA, string.Empty));
            }

            public static string LANGUAGE = "pref_lan";
            private static readonly string IAP_GOOGLE_DATA = "pref_g_d";
            private static readonly string IAP_APPLE_DATA = "pref_a_d";

            /// <summary>
            /// JsonUtility serializes the two public fields under their own names, p and s.
            /// </summary>
            public class IAPGoogleData
            {
                public string p;
                public string s;
            }
        }

        public class UserInfo
        {
            #region STRUCT USERINFO
            /// <summary>
            /// Persisted as its int index (GAME 0, FACEBOOK 1, TRIAL 2, TWITTER 3), so reordering
            /// or inserting members changes the meaning of values already saved on devices.
            /// </summary>
            public enum LoginType
            {
                GAME,
                FACEBOOK,
                TRIAL,
                TWITTER
            }

            private static long userid = 0;
            private static string uname = string.Empty;
            private static string nick_name = string.Empty;
            /// <summary>
            /// Reads PlayerPrefs when the class is first touched; InitUserInfo reads the same key
            /// again and overwrites it.
            /// </summary>
            private static string session = PlayerPrefs.GetString("session", string.Empty);
            private static string password = string.Empty;
            private static string avatar_url = string.Empty;
            private static string markid = string.Empty;
            private static long cash_safe = 0;
            private static long cash_gold = 0;
            private static long cash_silver = 0;
            private static int tutorial_finished = 0;
            private static byte vip = 0;
            private static int vip_point = 0;
            private static string level_name = string.Empty;
            private static int exp = 0;
            private static string facebook_id = string.Empty;
            private static int use_facebook_avatar = 0;
            private static int is_first_time_login_facebook = 0;
            private static LoginType login_type = LoginType.TRIAL;
            private static int joinTable = 0;
            private static bool is_logged_in = false;
            private static string phone = string.Empty;
            private static int totalSpin = 0;
            private static bool is_active_exchange = false;
            private static bool is_active_agency = false;
            private static bool is_active_welvato = false;
            /// <summary>
            /// Badge counters are memory only; InitUserInfo puts the mail and gift code counters
            /// back to their initial values, the others keep whatever they hold.
            /// </summary>
            public static int MAIL_BADGER_NUMBER = 0;
            public static int GIFTCODE_BADGER_NUMBER = 3;
            public static int CHAT_BADGE_NUMBER = 0;
            public static int CHAT_ADMIN_BADGE_NUMBER = 0;
            public static long FRIENDS_BADGE_NUMBER = 0;

            public static bool IS_SHOW_HIS_EXCHANGE = false;
            public static bool IS_INFO_COMPLETED = false;
            public static bool IS_ACTIVE_EPIC_CARDS = false;
            #endregion

            #region GETTER/SETTER
            public static int JOINTABLE
            {
                get { return joinTable; }
                set { joinTable = value; }
            }

            public static long USER_ID
            {
                get { return userid; }
                set { userid = value; }
            }

            /// <summary>
            /// Both the PlayerPrefs copy and the getter result are lowercased while the field keeps
            /// the original casing; assigning "Alice" stores "alice" and reads back "alice". The
            /// value must not be null, since both accessors call ToLower on it.
            /// </summary>
            public static string UNAME
            {
                get
                {
                    Debug.Log("get save uname: " + uname.ToLower() + " login_type: " + login_type);

                    return uname.ToLower();
                }
                set
                {
                    uname = value;

                    Debug.Log("save uname: " + uname.ToLower() + ", login_type: " + login_type);

                    PlayerPrefs.SetString("uname", uname.ToLower());
                    PlayerPrefs.Save();
                }
            }

            public static string DISPLAY_NAME
            {
                get { return nick_name; }
                set { nick_name = value; }
            }

            public static string SESSION
            {
                get { return session; }
                // Every assignment writes the session token to PlayerPrefs and saves at once,
                // which is why it survives a restart.
                set
                {
                    session = value;

                    PlayerPrefs.SetString("session", session);
                    PlayerPrefs.Save();
                }
            }

            public static string PASSWORD
            {
                get { return password; }
                // Holds the password only in memory: each assignment deletes the "password" key
                // and saves, so a copy cached earlier is removed and InitUserInfo then reads back
                // an empty string.
                set
                {
                    password = value;

                    PlayerPrefs.DeleteKey("password");
                    PlayerPrefs.Save();
                }
            }

            public static LoginType LOGIN_TYPE
            {
                get { return login_type; }
                // Persists the enum index and saves, so InitUserInfo restores the last login type
                // on the next launch.
                set
                {
                    login_type = value;
                    PlayerPrefs.SetInt("login_type", (int)login_type);
                    PlayerPrefs.Save();
                }
            }

            /// <summary>
            /// The setter is private; within this class only SetUserInfo and ClearUserInfo assign
            /// it, and each assignment is written to PlayerPrefs and saved.
            /// </summary>
            public static string MARK_ID
            {
                get { return markid; }
                private set
                {
                    markid = value;

                    PlayerPrefs.SetString("markid", markid);
                    PlayerPrefs.Save();
                }
            }

            public static long CASH_SAFE
            {
                get { return cash_safe; }
                set { cash_safe = value; }
            }

            public static long CASH_GOLD
            {
                get { return cash_gold; }
                set { cash_gold = value; }
            }

            public static long CASH_SILVER
            {
                get { return cash_silver; }
                set { cash_silver = value; }
            }

            /// <summary>
            /// Backed by an int where any nonzero value reads as true; the setter writes only 1 or
            /// 0 and does not persist, although InitUserInfo reads "tutorial_finished" from
            /// PlayerPrefs.
            /// </summary>
            public static bool TUTORIAL_FINISHED
            {
                get
                {
                    return tutorial_finished == 0 ? false : true;
                }
                set
                {
                    tutorial_finished = value ? 1 : 0;
                }
            }

            public static byte VIP
            {
                get { return vip; }
                set { vip = value; }
            }

            public static int VIP_POINT
            {
                get { return vip_point; }
                set { vip_point = value; }
            }

            public static string LEVEL_NAME
            {
                get { return level_name; }
                set { level_name = value; }
            }

            public static int EXP
            {
                get { return exp; }
                set { exp = value; }
            }

            /// <summary>
            /// Persisted and saved on every assignment, unlike the avatar fields next to it.
            /// </summary>
            public static string FACEBOOK_ID
            {
                get { return facebook_id; }
                set
                {
                    facebook_id = value;

                    PlayerPrefs.SetString("facebook_id", facebook_id);
                    PlayerPrefs.Save();
                }
            }

            public static string AVATAR
            {
                get { return avatar_url; }
                set { avatar_url = value; }
            }

            public static int USE_FACEBOOK_AVATAR
            {
                get { return use_facebook_avatar; }
                set { use_facebook_avatar = value; }
            }

            /// <summary>
            /// An int flag rather than a bool; each assignment is persisted and saved.
            /// </summary>
            public static int IS_FIRST_TIME_LOGIN_FACEBOOK
            {
                get { return is_first_time_login_facebook; }
                set
                {
                    is_first_time_login_facebook = value;

                    PlayerPrefs.SetInt("is_first_time_login_facebook", is_first_time_login_facebook);
                    PlayerPrefs.Save();
                }
            }

            public static bool IS_LOGGED_IN
            {
                get { return is_logged_in; }
                set { is_logged_in = value; }
            }

            public static bool IS_ACTIVE_EXCHANGE
            {
                get { return is_active_exchange; }
                set { is_active_exchange = value; }
            }

            public static bool IS_ACTIVE_AGENCY
            {
                get { return is_active_agency; }
                set { is_active_agency = value; }
            }

            public static bool IS_ACTIVE_WELVATO
            {
                get { return is_active_welvato; }
                set { is_active_welvato = value; }
            }

            public static string PHONE
            {
                get { return phone; }
                set { phone = value; }
            }

            public static int TOTAL_SPIN
            {
                get { return totalSpin; }
                set { totalSpin = value; }
            }
            #endregion

            #region Utils Methods
            /// <summary>
            /// Assigns through the properties, so their side effects fire: uname, session and
            /// markid are written and saved, and the password key is deleted. Login type, avatar
            /// and Facebook fields are left as they are. uname must not be null, because the UNAME
            /// setter lowercases it.
            /// </summary>
            public static void SetUserInfo(long userid, string uname, string disp_name, string password, string session, string markid
                                    , long cash_safe, long cash_gold, long cash_silver, byte vip, int vip_point, string level_name, int exp, string phone)
            {
                USER_ID = userid;
                UNAME = uname;
                DISPLAY_NAME = disp_name;
                PASSWORD = password;
                SESSION = session;
                MARK_ID = markid;
                CASH_SAFE = cash_safe;
                CASH_GOLD = cash_gold;
                CASH_SILVER = cash_silver;
                VIP = vip;
                VIP_POINT = vip_point;
                LEVEL_NAME = level_name;
                EXP = exp;
                PHONE = phone;
            }

            /// <summary>
            /// Saving info to PlayerPrefs
            /// </summary>
            private static void CacheUserInfo(long userid, string uname, string disp_name, string password, string session, string markid
                                    , LoginType type, long cash_safe, long cash_gold, byte vip, int vip_point, string level_name, string phone)
            {
                // Numbers go through SetFloat, which is why InitUserInfo reads userid and the cash
                // values with GetFloat and casts them back to long; the login type is stored as
                // its enum index.
                PlayerPrefs.SetFloat("userid", userid);
                PlayerPrefs.SetString("uname", uname);
                PlayerPrefs.SetString("disp_name", disp_name);
                PlayerPrefs.SetString("session", session);
                PlayerPrefs.SetString("password", password);
                PlayerPrefs.SetString("markid", markid);
                PlayerPrefs.SetFloat("cash_safe", cash_safe);
                PlayerPrefs.SetFloat("cash_gold", cash_gold);
                PlayerPrefs.SetFloat("cash_silver", cash_silver);
                PlayerPrefs.SetInt("login_type", (int)type);
                PlayerPrefs.SetInt("vip", vip);
                PlayerPrefs.SetInt("vip_point", vip_point);
                PlayerPrefs.SetString("level_name", level_name);
                PlayerPrefs.SetString("phone", phone);
                PlayerPrefs.Save();
            }

            /// <summary>
            /// Logout reset: session and markid are overwritten with empty strings and saved, and
            /// the password key is deleted. UNAME, LOGIN_TYPE, FACEBOOK_ID, the avatar fields, the
            /// tutorial flag and the badges are left untouched, so the last username and login type
            /// stay in PlayerPrefs.
            /// </summary>
            public static void ClearUserInfo()
            {
                USER_ID = 0;
                DISPLAY_NAME = string.Empty;
                PASSWORD = string.Empty;
                SESSION = string.Empty;
                MARK_ID = string.Empty;
                CASH_SAFE = 0;
                CASH_GOLD = 0;
                CASH_SILVER = 0;
                VIP = 0;
                VIP_POINT = 0;
                LEVEL_NAME = string.Empty;
                IS_LOGGED_IN = false;
                PHONE = string.Empty;
            }

            /// <summary>
            /// Writes the backing fields directly instead of going through the setters, so
            /// restoring triggers no PlayerPrefs writes or saves. Experience, the login flag and
            /// the feature switches are reset on every launch rather than restored.
            /// </summary>
            public static void InitUserInfo()
            {
                userid = (long)PlayerPrefs.GetFloat("userid", 0);
                uname = PlayerPrefs.GetString("uname", string.Empty);
                nick_name = PlayerPrefs.GetString("nickname", string.Empty);
                session = PlayerPrefs.GetString("session", string.Empty);
                password = PlayerPrefs.GetString("password", string.Empty);
                avatar_url = PlayerPrefs.GetString("avatar_url", string.Empty);
                markid = PlayerPrefs.GetString("markid", string.Empty);
                cash_safe = (long)PlayerPrefs.GetFloat("cash_safe", 0);
                cash_gold = (long)PlayerPrefs.GetFloat("cash_gold", 0);
                cash_silver = (long)PlayerPrefs.GetFloat("cash_silver", 0);
                tutorial_finished = PlayerPrefs.GetInt("tutorial_finished", 0);
                // The default 2 maps to LoginType.TRIAL, so a fresh install starts as a trial
                // login.
                login_type = (LoginType)PlayerPrefs.GetInt("login_type", 2);
                // The unchecked byte cast keeps only the low eight bits; a stored 300 comes back
                // as 44.
                vip = (byte)PlayerPrefs.GetInt("vip", 0);
                vip_point = PlayerPrefs.GetInt("vip_point", 0);
                level_name = PlayerPrefs.GetString("level_name", string.Empty);
                exp = 0;
                facebook_id = PlayerPrefs.GetString("facebook_id", string.Empty);
                use_facebook_avatar = PlayerPrefs.GetInt("use_facebook_avatar", 0);
                is_first_time_login_facebook = PlayerPrefs.GetInt("is_first_time_login_facebook", 0);
                is_logged_in = false;
                is_active_exchange = false;
                is_active_agency = false;
                is_active_welvato = false;
                phone = PlayerPrefs.GetString("phone", string.Empty);

                MAIL_BADGER_NUMBER = 0;
                GIFTCODE_BADGER_NUMBER = 3;
            }
            #endregion
        }

        public class SoftWare
        {
            /// <summary>
            /// InitSoftWare assigns the same literal again, so the version is fixed by the code and
            /// never read from PlayerPrefs.
            /// </summary>
            private static string version = "4.0.2";
            private static string dbtor = "epic_vn";
            private static string utm_medium = string.Empty;

            public static string VERSION
            {
                get { return version; }
                private set { version = value; }
            }

            /// <summary>
            /// The PlayerPrefs key that keeps DBTOR across launches.
            /// </summary>
            private const string KEY_PREF_DBTOR = "cnf_dbtor_pref";
            public static string DBTOR
            {
                get { return dbtor; }
                set
                {
                    dbtor = value;
                    PlayerPrefs.SetString(KEY_PREF_DBTOR, dbtor);
                    PlayerPrefs.Save();
                }
            }

            private const string KEY_PREF_UTM_MEDIUM = "cnf_utm_medium_pref";
            public static string UTM_MEDIUM
            {
                get { return utm_medium; }
                set
                {
                    utm_medium = value;
                    PlayerPrefs.SetString(KEY_PREF_UTM_MEDIUM, utm_medium);
                    PlayerPrefs.Save();
                }
            }

            /// <summary>
            /// Goes through the setters, so the values read, or the defaults "epic_vn" and an empty
            /// string, are written back and saved on every launch; on first run this stores the
            /// defaults.
            /// </summary>
            public static void InitSoftWare()
            {
                SoftWare.VERSION = "4.0.2";
                SoftWare.DBTOR = PlayerPrefs.GetString(KEY_PREF_DBTOR, "epic_vn");
                SoftWare.UTM_MEDIUM = PlayerPrefs.GetString(KEY_PREF_UTM_MEDIUM, string.Empty);
            }
        }

        public class HardWare
        {
            private static string imei = string.Empty;
            private static string cellid = string.Empty;
            private static string mnc = string.Empty;
            private static string mcc = string.Empty;
            private static string lac = string.Empty;
            private static string platform = string.Empty;
            private static string device = string.Empty;
            private static string macaddress = string.Empty;

            private const string _chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            /// <summary>
            /// Fills size characters, each picked from the 36 letters and digits; Random.Range with
            /// int arguments excludes the upper bound, so the index runs 0 to 35. Size 0 gives an
            /// empty string, and a negative size makes the array allocation throw.
            /// </summary>
            private static string RandomString(int size)
            {
                char[] buffer = new char[size];
                for (int i = 0; i < size; i++)
                {
                    buffer[i] = _chars[UnityEngine.Random.Range(0, _chars.Length)];
                }

                return new string(buffer);
            }

            public static string IMEI
            {
                get { return imei; }
                // Like the other setters in this class, null is turned into an empty string, so
                // the getters never return null.
                private set { imei = value != null ? value : string.Empty; }
            }

            public static string CELLID
            {
                get { return cellid; }
                set { cellid = value != null ? value : string.Empty; }
            }

            public static string MNC
            {
                get { return mnc; }
                set { mnc = value != null ? value : string.Empty; }
            }

            public static string MCC
            {
                get { return mcc; }
                set { mcc = value != null ? value : string.Empty; }
            }

            public static string LAC
            {
                get { return lac; }
                set { lac = value != null ? value : string.Empty; }
            }

            public static string PLATFORM
            {
                get { return platform; }
                private set
                {
                    platform = value != null ? value : string.Empty;

                    if (platform.ToLower().Contains("iphone"))
                    {
                        platform = "iphone";
                    }
                    if (platform.ToLower().Contains("android"))
                    {
                        platform = "android";
                    }
                    if (platform.ToLower().Contains("windows"))
                    {
                        platform = "standalone";
                    }
                    platform = "android";
                }
            }

            public static string DEVICE
            {
                get { return device; }
                private set { device = value != null ? value : string.Empty; }
            }

            public static string MACADDRESS
            {
                get { return macaddress; }
                set { macaddress = value != null ? value : string.Empty; }
            }

            /// <summary>
            /// The cell network fields get fixed literals rather than values read from the device;
            /// MACADDRESS is not set here and stays empty unless assigned from outside.
            /// </summary>
            public static void InitHardWare()
            {
                IMEI = UnityEngine.SystemInfo.deviceUniqueIdentifier;
                CELLID = "000000";
                MNC = "04";
                MCC = "452";
                LAC = "0";
                PLATFORM = Application.platform.ToString();
                DEVICE = UnityEngine.SystemInfo.deviceName;
            }

            /// <summary>
            /// Reads android.os.Build.VERSION.SDK_INT through raw JNI: the nested class is named
            /// with '$', and "I" is the JNI type signature for an int field.
            /// </summary>
            public static int GetSDKLevel()
            {
                IntPtr clazz = AndroidJNI.FindClass("android.os.Build$VERSION");
                IntPtr prop = AndroidJNI.GetStaticFieldID(clazz, "SDK_INT", "I");
                int sdkLevel = AndroidJNI.GetStaticIntField(clazz, prop);
                return sdkLevel;
            }
        }

        public class Language
        {
            /// <summary>
            /// These codes form the resource file name; TH, for example, loads
            /// "language/language_th".
            /// </summary>
            public static readonly string VI = "vi";
            public static readonly string EN = "en";
            public static readonly string ID = "id";
            public static readonly string MY = "my";
            public static readonly string TH = "th";
            public static readonly string SG = "sg";
            private static string lang = EN;
            /// <summary>
            /// Maps a text id to its localized string; a successful load replaces the whole table
            /// with a new dictionary.
            /// </summary>
            private static Dictionary<string, string> languages = new Dictionary<string, string>();
            private static bool isInited = false;

            public static string LANGUAGE_CODE
            {
                get { return lang; }
                // Order matters: the code is written to PlayerPrefs first because InitLanguage
                // reads the language from PlayerPrefs, not from this field; isInited is cleared so
                // the reload is not skipped; the LangChanged broadcast, with payload 1, goes out
                // only after the new table is in place.
                set
                {
                    lang = value;
                    PlayerPrefs.SetString(PlayerPrefKey.LANGUAGE, lang);
                    int setLang = 1;
                    Language.isInited = false;
                    Language.InitLanguage();

                    Broadcast.BroadcastReceiver.Instance.BroadcastMessage(Broadcast.MessageCode.APP, Broadcast.MessageType.LangChanged, setLang);
                }
            }

            /// <summary>
            /// Does nothing once loaded; to reload, clear isInited first, as the LANGUAGE_CODE
            /// setter does.
            /// </summary>
            public static void InitLanguage()
            {
                if (!Language.isInited)
                {
                    Language.lang = PlayerPrefs.GetString(PlayerPrefKey.LANGUAGE, Language.EN);
                    string path = string.Format("language/language_{0}", Language.LANGUAGE_CODE);

                    TextAsset ta = Resources.Load<TextAsset>(path);
                    // Falls back to the English file when the selected one is missing; if that is
                    // missing too, ta stays null and reading ta.text throws inside the try below.
                    if (ta == null)
                    {
                        ta = Resources.Load<TextAsset>(string.Format("language/language_{0}", Language.EN));
                    }

                    // Any failure is logged and swallowed. If parsing throws before the new
                    // dictionary is assigned, the previous table is kept; for a repeated key only
                    // its first occurrence is stored.
                    try
                    {
                        OrgJSONObject jsonObject = new OrgJSONObject(ta.text);
                        Language.languages = new Dictionary<string, string>();

                        foreach (string key in OrgJSONObject.getNames(jsonObject))
                        {
                            if (!Language.languages.ContainsKey(key))
                            {
                                Language.languages.Add(key, jsonObject.getString(key));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Debug.LogError(ex.Message);
                    }

                    // Set even after a failed load, so no retry happens until the language code is
                    // assigned again.
                    Language.isInited = true;
                }
            }

            /// <summary>
            /// Returns the id itself when there is no entry, so a missing translation shows its key
            /// on screen instead of failing.
            /// </summary>
            public static string GetText(string textId)
            {
                if (Language.languages.ContainsKey(textId))
                {
                    return Language.languages[textId];
                }
                return textId;
            }
        }
        #endregion

        #region Sound
        /// <summary>
        /// Attaches a Resources path to each SoundId member; InitSound reads it by reflection.
        /// </summary>
        public class StringValueAttribute : System.Attribute
        {
            public string Value { get; set; }
        }

        public class Sound
        {
            #region Sound Enum
            /// <summary>
            /// Values run from 0 in declaration order; each member's attribute gives the Resources
            /// path its clip is loaded from.
            /// </summary>
            public enum SoundId
            {
                [StringValue(Value = "Sounds/BackgroundHome")]
                Background_Home = 0,
                [StringValue(Value = "Sounds/ButtonClick")]
                ButtonClick,
                [StringValue(Value = "Sounds/Slot/background_slot_53")]
                Background_Pokemon,
                [StringValue(Value = "Sounds/Slot/item_move")]
                Slot_ItemMoving,
                [StringValue(Value = "Sounds/Slot/item_moved")]
                Slot_ItemMoved,
                [StringValue(Value = "Sounds/Slot/win_lines")]
                Slot_WinLines,
                [StringValue(Value = "Sounds/Slot/line_win")]
                Slot_WinLine,
                [StringValue(Value = "Sounds/Slot33/background_slot_33")]
                Background_Slot33,
                [StringValue(Value = "Sounds/Slot33/line_win")]
                Slot33_line_win,
                [StringValue(Value = "Sounds/Slot33/Win_Jackpot")]
                Slot33_win_jackpot,
                [StringValue(Value = "Sounds/Slot33/win_lines")]
                Slot33_win_lines,
                [StringValue(Value = "Sounds/Slot33/Win_mega")]
                Slot33_win_mega,
                [StringValue(Value = "Sounds/TaiXiu/BackgroundTaiXiu")]
                TaiXiu_background,
                [StringValue(Value = "Sounds/TaiXiu/OpenBowl")]
                TaiXiu_OpenBowl,
                [StringValue(Value = "Sounds/TaiXiu/shake")]
                TaiXiu_shake,
                [StringValue(Value = "Sounds/DuaCho/background_dua_cho")]
                DuaCho_background_bet,
                [StringValue(Value = "Sounds/DuaCho/background_dua_cho_2")]
                DuaCho_background_racing,
                [StringValue(Value = "Sounds/DuaCho/bip0")]
                DuaCho_background_bip0,
                [StringValue(Value = "Sounds/DuaCho/bip1")]
                DuaCho_background_bip1,
                [StringValue(Value = "Sounds/DuaCho/sound_popper_party")]
                DuaCho_background_poper_party,
                [StringValue(Value = "Sounds/Slot/mega_win")]
                Slot_MegaWin,
            }
            #endregion

            /// <summary>
            /// Supplies clips through MapSound, keyed by SoundId; while it is null every load
            /// method skips its work.
            /// </summary>
            static CoUp.Modules.Sound.SoundHelper soundHelper;

            private static SoundId curentBackgroundSound = SoundId.Background_Home;
            /// <summary>
            /// One AudioSource per loaded id, all added to the helper's GameObject. Ids without a
            /// clip never get an entry, so indexing them throws KeyNotFoundException, which the
            /// play, stop and pause methods catch and log.
            /// </summary>
            private static Dictionary<SoundId, AudioSource> Sounds = new Dictionary<SoundId, AudioSource>();
            private static SoundId AutoPlayLoopSounds = SoundId.Background_Home;

            /// <summary>
            /// Stored as 1 or 0 to match the PlayerPrefs ints; only the value 1 counts as enabled.
            /// </summary>
            private static int enable = 1;
            private static int enable_bgsound = 1;
            public static bool is_init_done = false;

            /// <summary>
            /// Must run before any play call: it reads both switches from PlayerPrefs, maps each
            /// attribute path to its SoundId, creates the AudioSources, and only then sets
            /// is_init_done.
            /// </summary>
            internal static void InitSound(CoUp.Modules.Sound.SoundHelper SoundHelper)
            {
                soundHelper = SoundHelper;
                enable = PlayerPrefs.GetInt("sound_enable", 1);
                enable_bgsound = PlayerPrefs.GetInt("bgsound_enable", 1);

                Dictionary<string, SoundId> Maps = new Dictionary<string, SoundId>();
                // GetFields also returns the enum's hidden value__ field, which carries no
                // attribute and is dropped by the length check below.
                var fields = typeof(SoundId).GetFields();
                foreach (var field in fields)
                {
                    var attributes =
                        (StringValueAttribute[])field.GetCustomAttributes(
                            typeof(StringValueAttribute), false);
                    if (attributes.Length > 0)
                    {
                        // Keyed by path, so if two members shared a path only the later one would
                        // get a sound.
                        Maps[attributes[0].Value] = (SoundId)field.GetValue(null);
                    }
                }

                LoadAllSoundFromConfig(soundHelper.gameObject, Maps);
                is_init_done = true;
            }

            /// <summary>
            /// Walks dirpath and its subfolders recursively, matching each audio file against Maps
            /// by its path relative to Resources without extension; .meta files are ignored, and
            /// files with other extensions are logged.
            /// </summary>
            private static void GetSoundFilesFromDirectory(GameObject gameObject, Dictionary<string, SoundId> Maps, string dirpath)
            {
                DirectoryInfo info = new DirectoryInfo(dirpath);
                FileInfo[] fileInfo = info.GetFiles("*.*");
                DirectoryInfo[] childInfo = info.GetDirectories();

                foreach (FileInfo file in fileInfo)
                {
                    if (file.Extension == ".ogg" || file.Extension == ".mp3" || file.Extension == ".wav")
                    {
                        // For example, "Assets/Resources/Sounds/Slot/item_move.ogg" becomes
                        // "Sounds/Slot/item_move.ogg", and cutting at the first '.' gives
                        // "Sounds/Slot/item_move", the same form as the attribute paths.
                        string _tmp = (dirpath + "/" + file.Name).Replace("Assets/Resources/", string.Empty);
                        string path = _tmp.Substring(0, _tmp.IndexOf('.'));

                        if (!Maps.ContainsKey(path))
                        {
                            Utilities.LogMng.LogError("ClientConfig-Sound", "Config has not key: " + path + ", " + Maps.ContainsKey(path));
                            continue;
                        }
                        else
                        {
                            LoadSoundFromBundle(gameObject, Maps[path], path);
                        }
                    }
                    else if (file.Extension != ".meta")
                    {
                        Utilities.LogMng.LogError("ClientConfig-Sound", "Unknown Extension: " + dirpath + "/" + file.Name);
                    }
                }

                foreach (DirectoryInfo dirInfo in childInfo)
                {
                    string dirname = dirInfo.Name;
                    GetSoundFilesFromDirectory(gameObject, Maps, dirpath + "/" + dirname);
                }
            }

            /// <summary>
            /// Loads every mapped id synchronously and then calls onLoadSoundDone once, if given;
            /// InitSound passes no callback.
            /// </summary>
            private static void LoadAllSoundFromConfig(GameObject gameObject,
                Dictionary<string, SoundId> Maps, UnityAction onLoadSoundDone = null)
            {
                foreach (var path in Maps.Keys)
                {
                    LoadSound(gameObject, Maps[path], path);
                }

                if (onLoadSoundDone != null)
                {
                    onLoadSoundDone();
                }
            }

            /// <summary>
            /// Ids the helper has no clip for are skipped without any log, unlike
            /// LoadSoundFromBundle, which reports them.
            /// </summary>
            private static void LoadSound(GameObject gameObject, SoundId id, string path)
            {
                if (soundHelper != null)
                {
                    if (soundHelper.MapSound.ContainsKey(id))
                    {
                        AudioSource sound = gameObject.AddComponent<AudioSource>();
                        sound.clip = soundHelper.MapSound[id];
                        Sounds[id] = sound;
                    }
                }
            }

            /// <summary>
            /// Same as LoadSound, except that the button click is played at 0.3 volume and a
            /// missing clip or helper is logged.
            /// </summary>
            private static void LoadSoundFromBundle(GameObject gameObject, SoundId id, string path)
            {
                if (soundHelper != null)
                {
                    if (soundHelper.MapSound.ContainsKey(id))
                    {
                        AudioSource sound = gameObject.AddComponent<AudioSource>();
                        sound.clip = soundHelper.MapSound[id];
                        if (id == ClientConfig.Sound.SoundId.ButtonClick)
                        {
                            sound.volume = 0.3f;
                        };
                        Sounds[id] = sound;
                    }
                    else
                    {
                        Debug.LogError("NOT BUNDLE : " + id);
                    }
                }
                else
                {
                    Debug.LogError("SoundAssetBundleHelper.Instance nulllll");
                }
            }

            /// <summary>
            /// Gates only one-shot sounds played through PlaySound; looping sounds are governed by
            /// ENABLE_BGSOUND.
            /// </summary>
            public static bool ENABLE
            {
                get { return enable == 1; }
                set
                {
                    int val = value ? 1 : 0;
                    enable = val;

                    PlayerPrefs.SetInt("sound_enable", enable);
                    PlayerPrefs.Save();
                }
            }

            /// <summary>
            /// Turning off stops the background sound recorded as current; turning on resumes it,
            /// unless it is still Background_Home, the initial value, in which case nothing plays.
            /// The new value is persisted and saved afterwards.
            /// </summary>
            public static bool ENABLE_BGSOUND
            {
                get { return enable_bgsound == 1; }
                set
                {
                    int val = value ? 1 : 0;
                    enable_bgsound = val;

                    if (!value)
                    {
                        StopBackgroundSound();
                    }
                    else
                    {
                        if (curentBackgroundSound != SoundId.Background_Home)
                        {
                            PlayLoopSound(curentBackgroundSound);
                        }
                    }

                    PlayerPrefs.SetInt("bgsound_enable", enable_bgsound);
                    PlayerPrefs.Save();
                }
            }

            public static void ChangeBackgroundSound(SoundId bgsoundid)
            {
            }

            /// <summary>
            /// When sounds are off, the &amp;&amp; stops before the dictionary lookup, so an
            /// unloaded id is only an error while sound is enabled. Loop is cleared because the
            /// same AudioSource may have been played looped before.
            /// </summary>
            public static void PlaySound(SoundId soundId)
            {
                try
                {
                    if (ENABLE && Sounds[soundId] != null)
                    {
                        Sounds[soundId].loop = false;
                        Sounds[soundId].Play();
                    }
                }
                catch (Exception e)
                {
                    Utilities.LogMng.Log("ClientConfig-Sound", "PlaySound error: " + e.Message);
                }
            }

            /// <summary>
            /// Plays at 0.9 volume with looping and records the id as current background, which
            /// ENABLE_BGSOUND and StopBackgroundSound use later; a background sound already playing
            /// is not stopped here.
            /// </summary>
            public static void PlayLoopSound(SoundId soundId)
            {
                try
                {
                    if (ENABLE_BGSOUND && Sounds[soundId] != null)
                    {
                        Sounds[soundId].volume = 0.9f;
                        Sounds[soundId].loop = true;
                        Sounds[soundId].Play();
                        curentBackgroundSound = soundId;
                    }
                }
                catch (Exception e)
                {
                    Utilities.LogMng.Log("ClientConfig-Sound", "PlayLoopSound error: " + e.Message);
                }
            }

            public static void StopSound(SoundId soundId)
            {
                try
                {
                    if (Sounds[soundId] != null)
                    {
                        Sounds[soundId].Stop();
                    }
                }
                catch (Exception e)
                {
                    Utilities.LogMng.Log("ClientConfig-Sound", "StopSound error: " + e.Message);
                }
            }

            /// <summary>
            /// Stops every loaded AudioSource, looped or not, without changing the recorded
            /// background id; there is no try here because iterating the dictionary cannot hit a
            /// missing key.
            /// </summary>
            public static void StopAllSound()
            {
                foreach (var item in Sounds)
                {
                    if (item.Value != null)
                    {
                        item.Value.Stop();
                    }
                }
            }

            /// <summary>
            /// Stops whatever PlayLoopSound recorded last, or Background_Home if nothing has been
            /// recorded yet.
            /// </summary>
            public static void StopBackgroundSound()
            {
                try
                {
                    Sounds[curentBackgroundSound].Stop();
                }
                catch (Exception e)
                {
                    Utilities.LogMng.Log("ClientConfig-Sound", "StopBackgroundSound error: " + e.Message);
                }
            }

            /// <summary>
            /// Stops the given id without updating the recorded background, so enabling background
            /// sound afterwards may restart the recorded one.
            /// </summary>
            public static void StopBackgroundSound(SoundId soundId)
            {
                try
                {
                    Sounds[soundId].Stop();
                }
                catch (Exception e)
                {
                    Utilities.LogMng.Log("ClientConfig-Sound", "StopBackgroundSound error: " + e.Message);
                }
            }

            /// <summary>
            /// Pauses the given sound; an id that was never loaded is caught and logged like in the
            /// other methods.
            /// </summary>
            public static void PauseSound(SoundId soundId)
            {
                try
                {
                    if (Sounds[soundId] != null)
                    {
                        Sounds[soundId].Pause();
                    }
                }
                catch (Exception e)
                {
                    Utilities.LogMng.Log("ClientConfig-Sound", "PauseSound error: " + e.Message);
                }
            }
        }
        #endregion
    }
}
