/*
 * Central string constants for the game: scene object names, tags, layer names, audio group names,
 * name prefixes and suffixes, and GUI button paths built from some of those names. Nested static
 * classes group them by use. Most entries are const and are inlined at compile time. The Paths
 * entries are static readonly because a method call computes them, and that happens before Paths
 * is first used.
 */
using Assets.Scripts.System.Constants;
using SSStringUtils = Assets.Scripts.System.SSUtils.SSStringUtils;

namespace Assets.Scripts.System.Constants
{
    public static class Strings
    {
        /// <summary>
        /// Paths of the GUI navigation buttons, each joined by SSStringUtils.Path.MakePath from a
        /// parent path and a child name.
        /// </summary>
        public static class Paths
        {
            /// <summary>
            /// Built from the GUICamera object name, and the button paths below reuse it. It must
            /// stay declared first, because static field initializers run in text order, so a later
            /// field reading it before it is set would get null.
            /// </summary>
            public static readonly string ButtonsParent             = SSStringUtils.Path.MakePath(Strings.ObjectNames.GUICamera,"/GUI/Buttons");
                                              
            /// <summary>
            /// ReturnButton through ArrowDownButton each combine ButtonsParent with the matching
            /// ObjectNames button name.
            /// </summary>
            public static readonly string ReturnButton              = SSStringUtils.Path.MakePath(Paths.ButtonsParent,Strings.ObjectNames.ReturnButton);
                                            
            public static readonly string ArrowRightButton          = SSStringUtils.Path.MakePath(Paths.ButtonsParent,Strings.ObjectNames.ArrowRightButton);
                                            
            public static readonly string ArrowUpButton             = SSStringUtils.Path.MakePath(Paths.ButtonsParent,Strings.ObjectNames.ArrowUpButton);
                                            
            public static readonly string ArrowLeftButton           = SSStringUtils.Path.MakePath(Paths.ButtonsParent,Strings.ObjectNames.ArrowLeftButton);
                                            
            public static readonly string ArrowDownButton           = SSStringUtils.Path.MakePath(Paths.ButtonsParent,Strings.ObjectNames.ArrowDownButton);
        }

        /// <summary>
        /// Audio group names for game events. Each value is identical to its field name, so
        /// renaming a field without its value leaves the string, which is what gets compared,
        /// unchanged.
        /// </summary>
        public static class AudioGroups {
          public const string OnPlayerBoost = "OnPlayerBoost";
          public const string OnPlayerBomb = "OnPlayerBomb";
          public const string OnPlayerHitByEnemy = "OnPlayerHitByEnemy";
          public const string OnPlayerHitByEnemyWhileImmortal = "OnPlayerHitByEnemyWhileImmortal";
          public const string OnEnemyHitPlayer = "OnEnemyHitPlayer";
          public const string GotBomb = "GotBomb";
          public const string GotHealingDye = "GotHealingDye";
          public const string GotShrinker = "GotShrinker";
          public const string GotUltimateDye = "GotUltimateDye";
          public const string BackgroundWind = "BackgroundWind";
          public const string GameStart = "GameStart";
          public const string TitleJingle = "TitleJingle";
          public const string RainbowRush = "RainbowRush";
          public const string RainbowAppears = "RainbowAppears";
          public const string PointsCounterNoise = "PointsCounterNoise";
        }

        /// <summary>
        /// Unity layer names, as opposed to the numeric layer indices kept in Misc.
        /// </summary>
        public static class Layers
        {
            public const string GUILayer         = "GUILayer";
        }
        /// <summary>
        /// These values must match scene object names exactly, case included, for name comparisons
        /// such as the one in GameObjectExtensions.RootGameObject.
        /// </summary>
        public static class ObjectNames
        {
            public const string PlayerPurple                    = "PlayerPurple";
            public const string PlayerYellow                    = "PlayerYellow";
            public const string PlayerGreen                     = "PlayerGreen";
            public const string PlayerRed                       = "PlayerRed";
            public const string PlayerOrange                    = "PlayerOrange";
            public const string PlayerBlue                      = "PlayerBlue";
            /// <summary>
            /// Joins the six colour names at compile time with no separator into one string that
            /// begins PlayerPurplePlayerYellow. A substring test against it matches any of the six
            /// names, and also matches a fragment such as Yellow.
            /// </summary>
            public const string PlayerColorDependentObjectNames = PlayerPurple+PlayerYellow+PlayerGreen+PlayerRed+PlayerOrange+PlayerBlue;

            public const string Pieces                          = "Pieces";
            public const string MainCamera                      = "MainCamera";
            public const string GUICamera                       = "GUICamera";
            public const string PlayArea                        = "PlayArea";
            public const string OriginPoint                     = "OriginPoint";
            public const string ColliderContainer               = "ColliderContainer";
            /// <summary>
            /// The value Main differs from the field name. RootGameObject treats an object with
            /// this name as a child and returns its parent.
            /// </summary>
            public const string MainGameObject                  = "Main";
            public const string PlayerRoot                      = "Player";
            public const string EnemyRoot                       = "Enemy";
            public const string ReturnButton                    = "Return";
            public const string ArrowRightButton                = "ArrowRight";
            public const string ArrowUpButton                   = "ArrowUp";
            public const string ArrowLeftButton                 = "ArrowLeft";
            public const string ArrowDownButton                 = "ArrowDown";
            public const string BackToTitle                     = "BackToTitle";
            /// <summary>
            /// LeftLimit and RightLimit are the Left and Right prefixes joined with the Limit
            /// suffix.
            /// </summary>
            public const string LeftLimit                       = "LeftLimit";
            public const string RightLimit                      = "RightLimit";
            public const string BottomLimit                     = "BottomLimit";
            /// <summary>
            /// The four anchor values leave out the Anchor word that the field names carry.
            /// Suffixes.Anchor holds that word separately.
            /// </summary>
            public const string LowerLeftAnchor                 = "LowerLeft";
            public const string TopLeftAnchor                   = "TopLeft";
            public const string LowerRightAnchor                = "LowerRight";
            public const string TopRightAnchor                  = "TopRight";
            public const string Star                            = "Star";
            public const string Moon                            = "Moon";
            public const string Cloud                            = "Cloud";

        }
        public static class Prefixes
        {
            public const string Normal                          = "Normal";
            public const string Left                            = "Left";
            public const string Right                           = "Right";
            public const string Top                             = "Top";
            public const string Lower                           = "Lower";
            public const string Bottom                          = "Bottom";
        }
        public static class Suffixes
        {
            public const string Up                              = "Up";
            public const string Unavailable                     = "Unavailable";
            /// <summary>
            /// Unity appends this text to the name of an instantiated copy, so a copy's name is its
            /// source name plus this suffix.
            /// </summary>
            public const string Clone                           = "(Clone)";
            public const string Limit                           = "Limit";
            public const string Anchor                          = "Anchor";
            public const string Mouse                           = "Mouse";
        }
        /// <summary>
        /// Tag strings, each of which must exist in the project's tag list, because Unity rejects
        /// tag queries that name an undefined tag.
        /// </summary>
        public static class Tags
        {
            public const string GUI                             = "GUI";
            public const string Enemy                           = "Enemy";
            public const string Player                          = "Player";
            public const string Bomb                            = "Bomb";
            public const string Manager                         = "Manager";
            public const string MainCamera                      = "MainCamera";
            public const string GUICamera                       = "GUICamera";
            public const string EnvironmentLimits               = "EnvironmentLimits";
            /// <summary>
            /// A value can differ from its field name: MainCameraAnchors is MainCameraAnchor and
            /// Colliders is Collider. Compare against the value.
            /// </summary>
            public const string MainCameraAnchors               = "MainCameraAnchor";
            public const string GUICameraAnchors                = "GUICameraAnchor";
            public const string Grouper                          = "Grouper";
            public const string GUIAnchors                      = "GUIAnchors";
            public const string Colliders                       = "Collider";
            public const string Sprite                          = "Sprite";
            public const string GUINavButtonsTag                = "GUINavButton";
            public const string HelperVolume                    = "HelperVolume";

        }
    }
}
