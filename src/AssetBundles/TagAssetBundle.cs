/*
 * Groups string constants for scene tags, scene names, UI tags, prefab tags and atlas names into
 * nested classes by kind. Each tag value has a lowercase kind prefix such as "scene_", "ui_" or
 * "prefab_". SceneName and AtlasName values are PascalCase and carry no prefix. The fields are
 * static readonly rather than const, so the values are read at run time and are not copied into
 * calling code when it is compiled.
 */
using UnityEngine.UI;
using UnityEngine;

namespace AssetBundles
{
    public class TagAssetBundle
    {
        /// <summary>
        /// Each scene tag is "scene_" plus a lowercase identifier. Some, such as the login, home
        /// and landing tags, end in "scene" and others don't, so a tag can't be built from a scene
        /// name by rule.
        /// </summary>
        public class Tag_Scene
        {
            public static readonly string TAG_SCENE_LOGIN = "scene_loginscene";
            public static readonly string TAG_SCENE_HOME = "scene_homescene";
            public static readonly string TAG_SCENE_ANGRYBIRD = "scene_angrybird";
            public static readonly string TAG_SCENE_POKEMON = "scene_pokemon";
            public static readonly string TAG_SCENE_POKEMONLOBBY = "scene_pokemonlobby";
            public static readonly string TAG_SCENE_TAIXIU = "scene_taixiu";
            public static readonly string TAG_SCENE_DUACHO = "scene_duacho";
            public static readonly string TAG_SCENE_SLOT35 = "scene_slot35";
            public static readonly string TAG_SCENE_LANDING = "scene_landingscene";
            public static readonly string TAG_SCENE_TOMCUACA = "scene_tomcuaca";
            public static readonly string TAG_SCENE_GREYHOUNDRACING = "scene_greyhoundracing";
        }

        /// <summary>
        /// Values don't always follow the field names: DOG_RACING_SCENE holds "DuaChoScene" and
        /// TOMCUACA_SCENE holds "BauCuaScene".
        /// </summary>
        public class SceneName
        {
            public static readonly string LOGIN_SCENE = "LoginScene";
            public static readonly string HOME_SCENE = "HomeScene";
            public static readonly string ANGRYBIRD_SCENE = "AngryBirdScene";
            public static readonly string DOG_RACING_SCENE = "DuaChoScene";

            public static readonly string POKEMON_SCENE = "PokemonScene";
            public static readonly string POKEMONLOBBY_SCENE = "PokemonLobbyScene";

            public static readonly string LANDING_SCENE = "LandingScene";
            public static readonly string TOMCUACA_SCENE = "BauCuaScene";

            public static readonly string GREYHOUNDRACING_SCENE = "GreyhoundRacingScene";

            /// <summary>
            /// Of this group, only TAI_XIU_SCENE holds a non-empty name. The other fields are
            /// string.Empty.
            /// </summary>
            public static readonly string CAO_THAP_SCENE = string.Empty;
            public static readonly string COCK_FIGHTING_SCENE = string.Empty;
            public static readonly string DARK_CHESS_SCENE = string.Empty;
            public static readonly string FOOTBALL_SCENE = string.Empty;
            public static readonly string HORSE_RACING_SCENE = string.Empty;
            public static readonly string MINI_POKER_SCENE = string.Empty;
            public static readonly string SHOOT_FISH_SCENE = string.Empty;
            public static readonly string TAI_XIU_SCENE = "TaiXiuScene";
            public static readonly string XOSO_SCENE = string.Empty;
        }

        /// <summary>
        /// The racing dog UI tag uses "racingdog", while the matching prefab tag uses "duacho".
        /// </summary>
        public class Tag_UI
        {
            public static readonly string TAG_UI_HOME = "ui_home";
            public static readonly string TAG_UI_MINIGAME = "ui_minigame";
            public static readonly string TAG_UI_COMMON = "ui_common";
            public static readonly string TAG_UI_ANGRYBIRD = "ui_angrybird";
            public static readonly string TAG_UI_RACINGDOG = "ui_racingdog";
            public static readonly string TAG_UI_TAIXIU = "ui_taixiu";
            public static readonly string TAG_UI_TOMCUACA = "ui_tomcuaca";
        }

        public class Tag_Prefab
        {
            public static readonly string TAG_PREFAB_HOME = "prefab_home";
            public static readonly string TAG_PREFAB_COMMON = "prefab_common";
            public static readonly string TAG_PREFAB_ANGRYBIRD = "prefab_angrybird";
            /// <summary>
            /// The value is "prefab_duacho" and does not follow the field name.
            /// </summary>
            public static readonly string TAG_PREFAB_RACINGDOG = "prefab_duacho";
            public static readonly string TAG_PREFAB_MINIGAME = "prefab_minigame";
            public static readonly string TAG_PREFAB_TAIXIU = "prefab_taixiu";
            public static readonly string TAG_PREFAB_GREYHOUNDRACING = "prefab_greyhoundracing";
        }

        /// <summary>
        /// Atlas names are PascalCase and end in "Atlas", unlike the lowercase prefixed tags above.
        /// </summary>
        public class AtlasName
        {
            public static readonly string EXCHANGE_ATLAS = "ExchangeAtlas";
            public static readonly string HOME_ATLAS = "HomeAtlas";
            public static readonly string MINIGAME_ATLAS = "MinigameAtlas";
            public static readonly string AVATAR_ATLAS = "AvatarAtlas";
            public static readonly string LUCKY_WHEEL_ATLAS = "LuckyWheelAtlas";
        }
    } // class TagAssetBundle
}
