using System;
using System.Collections.Generic;
using System.Constants;
using System.Constants.Enums;
using System.Linq;
using System.Managers;
using System.Managers.TaskManager;
using System.Reflection;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Builds the game's scene in code from the game's own classes, setting serialized fields as the
    /// scene file would, then wakes it as the engine does on load.
    /// </summary>
    public class GameScene
    {
        /// <summary>
        /// Layers of the player's parts; the world's layers come from Misc.
        /// </summary>
        public const int PlayerPartsLayer = 8;
        public const int WallSidesLayer = 9;
        public const int SpikeSidesLayer = 10;

        public static readonly Vector3 PlayerStart = Vector3.zero;
        public static readonly Vector3 WallCenter = new Vector3(0.8f, 0f);
        public static readonly Vector3 SpikesCenter = new Vector3(-0.8f, 0f);
        public static readonly Vector3 PowerupCenter = new Vector3(0f, 0.6f);
        public static readonly Vector3 SpecialRoomCenter = new Vector3(0f, -0.8f);

        public readonly Dictionary<ScreensManager.ScreenType, GameScreen> Screens = new Dictionary<ScreensManager.ScreenType, GameScreen>();
        public readonly Dictionary<ScreensManager.ScreenType, List<TextItem>> Items = new Dictionary<ScreensManager.ScreenType, List<TextItem>>();
        public ScreensManager ScreensManager;
        public FlowManager FlowManager;
        public TextMesh GameOverText;
        public GameScreen GameOverScreen;
        public Player Player;
        public GameObject PlayerRoot;
        public tk2dSpriteAnimator Iddle, Hat, PressToRest;
        public PlayerRandomTile RandomTile;
        public Collider NonTriggerWallCollider;
        public GameObject Powerup;

        private readonly GameObject root = new GameObject("Scene");

        public GameScene()
        {
            root.SetActive(false);
            SetLayerCollisions();
            BuildManagers();
            BuildScreens();
            var camera = Child(root, "MainCamera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.AddComponent<tk2dCamera>();
            BuildPlayer();
            BuildWorld();
            root.SetActive(true);
        }

        /// <summary>
        /// The project's layer settings: each part of the player meets only what it is for.
        /// </summary>
        private static void SetLayerCollisions()
        {
            var meets = new[]
            {
                (PlayerPartsLayer, Misc.InnerWallLayer), (PlayerPartsLayer, Misc.WallsLayer), (WallSidesLayer, Misc.WallsLayer),
                (SpikeSidesLayer, Misc.SpikesLayer), (Misc.PlayerLayer, Misc.SpecialRoomLayer), (Misc.PlayerLayer, Misc.PowerupsLayer)
            };
            var layers = new[] {0, PlayerPartsLayer, WallSidesLayer, SpikeSidesLayer, Misc.InnerWallLayer, Misc.WallsLayer, Misc.SpikesLayer, Misc.SpecialRoomLayer, Misc.PlayerLayer, Misc.PowerupsLayer};
            foreach (var a in layers)
            foreach (var b in layers)
                Physics.IgnoreLayerCollision(a, b, !meets.Contains((a, b)) && !meets.Contains((b, a)));
        }

        private void BuildManagers()
        {
            Child(root, "TaskManager").AddComponent<TaskManager>();
            Child(root, "EventsManager").AddComponent<EventsManager>();
            ScreensManager = Child(root, "ScreensManager").AddComponent<ScreensManager>();
            var flow = Child(root, "FlowManager");
            FlowManager = flow.AddComponent<FlowManager>();
            flow.AddComponent<TextMananger>();
            FlowManager.initialScreen = ScreensManager.ScreenType.PreGame;
            var cover = Child(root, "Cover");
            cover.SetActive(false);
            Set(FlowManager, "cover", cover);
        }

        private void BuildScreens()
        {
            Screen(ScreensManager.ScreenType.PreGame);
            Screen(ScreensManager.ScreenType.Menu, Item("New Game", TextItem.TextItemActions.NewGame, true), Item("About", TextItem.TextItemActions.gotoAbout));
            var about = Screen(ScreensManager.ScreenType.About, Item("Back", TextItem.TextItemActions.BackToMainMenu, true));
            var version = Child(about.gameObject, "Version").AddComponent<TextMesh>();
            Set(about, "versionText", version);
            GameOverScreen = Screen(ScreensManager.ScreenType.GameOver, Item("Again", TextItem.TextItemActions.Again, true));
            GameOverScreen.bg = Child(GameOverScreen.gameObject, "Bg").AddComponent<SpriteRenderer>();
            GameOverText = Child(GameOverScreen.gameObject, "GameOverText").AddComponent<TextMesh>();
            Set(FlowManager, "gameOverText", GameOverText);
            Set(FlowManager, "gameOverScreen", GameOverScreen);
            Set(Screen(ScreensManager.ScreenType.Game), "startDisabled", false);
        }

        private static (string text, TextItem.TextItemActions action, bool isDefault) Item(string text, TextItem.TextItemActions action, bool isDefault = false)
        {
            return (text, action, isDefault);
        }

        private GameScreen Screen(ScreensManager.ScreenType type, params (string text, TextItem.TextItemActions action, bool isDefault)[] items)
        {
            var screen = Child(root, type + "Screen").AddComponent<GameScreen>();
            screen.ScreenType = type;
            Screens[type] = screen;
            Items[type] = items.Select(i =>
            {
                var go = Child(screen.gameObject, i.text);
                go.AddComponent<TextMesh>().text = i.text;
                var item = go.AddComponent<TextItem>();
                item.defaultSelection = i.isDefault;
                item.selectable = item.actionable = true;
                item.Action = i.action;
                return item;
            }).ToList();
            Set(screen, "textObjects", Items[type].ToArray());
            return screen;
        }

        private void BuildPlayer()
        {
            PlayerRoot = Child(root, "Player");
            PlayerRoot.AddComponent<PlayerRoot>();
            var go = Child(PlayerRoot, "PlayerBody");
            go.transform.position = PlayerStart;
            go.AddComponent<Rigidbody>();
            go.AddComponent<System.CharacterController2D>();
            Player = go.AddComponent<Player>();
            Set(Player, "playerRoot", PlayerRoot.GetComponent<PlayerRoot>());
            Player.Body = Child(go, "Body").transform;
            Set(Player, "hurtColor", new Color(1f, 0.3f, 0.3f));
            Set(Player, "hurtBlinkDuration", 0.6f);
            Set(Player, "hurtBlinkRate", 0.1f);
            Set(Player, "dramaticWaitAfterDeath", 1f);
            Set(Player, "wallSlowDownFactorCurve", new AnimationCurve());

            Hat = Sprite(Player.Body, "Hat", 0.5f, true);
            foreach (var name in new[] {"floating", "iddle", "passing", "passingTop", "passingBottom", "dead", "halo", "pressToRest", "specialGlow"})
            {
                var sprite = Sprite(Player.Body, name, name == "dead" ? 1f : 0.3f, name == "iddle");
                Set(Player, name + "Sprite", sprite);
            }
            Iddle = Get<tk2dSpriteAnimator>(Player, "iddleSprite");
            Iddle.gameObject.AddComponent<PlayerIddleSprite>();
            Set(Get<tk2dSpriteAnimator>(Player, "deadSprite").gameObject.AddComponent<PlayerDeadSprite>(), "hatSprite", Hat);
            PressToRest = Get<tk2dSpriteAnimator>(Player, "pressToRestSprite");

            var tile = Child(go, "RandomTile");
            tile.SetActive(false);
            tile.layer = PlayerPartsLayer;
            Box(tile, 0.2f, 0.2f, true);
            tile.AddComponent<tk2dSprite>();
            RandomTile = tile.AddComponent<PlayerRandomTile>();
            foreach (var list in new[] {"ImmediateDisableWhenThisIsEnabled", "ImmediateEnabledWhenThisIsEnabled", "DelayedDisableWhenThisIsEnabled", "DelayedEnabledWhenThisIsEnabled"})
                Set(RandomTile, list, new GameObject[0]);
            Set(RandomTile, "possibleTilesIds", new[] {3, 7, 11, 12});
            Set(Player, "randomTile", RandomTile);

            var wallCollider = Child(go, "NonTriggerWallCollider");
            wallCollider.layer = PlayerPartsLayer;
            NonTriggerWallCollider = Box(wallCollider, 0.2f, 0.2f, false);
            Set(Player, "nonTriggerWallCollider", NonTriggerWallCollider);

            var points = Child(go, "InsideWallConfirmationPoints").AddComponent<InsideWallConfirmationPoints>();
            Set(points, "top", Point(points.gameObject, "Top", 0.05f));
            Set(points, "bottom", Point(points.gameObject, "Bottom", -0.05f));

            var extra = Child(go, "ExtraCollider");
            extra.layer = Misc.PlayerLayer;
            Box(extra, 0.2f, 0.2f, true);
            Set(extra.AddComponent<ExtraCollider>(), "player", Player);

            var spikeSides = Child(PlayerRoot, "SpikeSides");
            go.AddComponent<BringAlong>().WhoToBring = spikeSides;
            foreach (var (side, x, y) in Sides())
            {
                var wallSide = Child(go, "WallSide" + side);
                wallSide.layer = WallSidesLayer;
                wallSide.transform.localPosition = new Vector3(x, y);
                Box(wallSide, x == 0 ? 0.16f : 0.02f, y == 0 ? 0.06f : 0.02f, true);
                wallSide.AddComponent<PlayerWallCollider>().ColliderSide = side;

                var spikeSide = Child(spikeSides, "SpikeSide" + side);
                spikeSide.layer = SpikeSidesLayer;
                spikeSide.transform.localPosition = new Vector3(x, y);
                spikeSide.AddComponent<Rigidbody>();
                Box(spikeSide, x == 0 ? 0.16f : 0.02f, y == 0 ? 0.16f : 0.02f, false);
                spikeSide.AddComponent<PlayerSpikesCollider>().ColliderSide = side;
            }
        }

        /// <summary>
        /// The side strips; the last one raised sets the wall's side, so Right and Left, shorter
        /// than the confirmation points reach, come last.
        /// </summary>
        private static IEnumerable<(Side, float, float)> Sides()
        {
            yield return (Side.Top, 0f, 0.1f);
            yield return (Side.Bottom, 0f, -0.1f);
            yield return (Side.Right, 0.1f, 0f);
            yield return (Side.Left, -0.1f, 0f);
        }

        private static InsideWallConfirmationPoint Point(GameObject parent, string name, float y)
        {
            var go = Child(parent, name);
            go.layer = PlayerPartsLayer;
            go.transform.localPosition = new Vector3(0f, y);
            Box(go, 0.02f, 0.02f, true);
            return go.AddComponent<InsideWallConfirmationPoint>();
        }

        private static tk2dSpriteAnimator Sprite(Transform parent, string name, float clipLength, bool active)
        {
            var go = Child(parent.gameObject, name);
            go.SetActive(active);
            go.AddComponent<tk2dSprite>();
            var animator = go.AddComponent<tk2dSpriteAnimator>();
            animator.DefaultClip = new tk2dSpriteAnimationClip {name = name, length = clipLength};
            return animator;
        }

        private void BuildWorld()
        {
            var wall = Child(root, "Wall");
            wall.layer = Misc.WallsLayer;
            wall.transform.position = WallCenter;
            Box(wall, 0.5f, 0.5f, false);
            var inner = Child(wall, "Inner");
            inner.layer = Misc.InnerWallLayer;
            Box(inner, 0.42f, 0.42f, false);

            var spikes = Child(root, "Spikes");
            spikes.layer = Misc.SpikesLayer;
            spikes.transform.position = SpikesCenter;
            Box(spikes, 0.4f, 0.5f, false);

            Powerup = Child(root, "Powerup");
            Powerup.layer = Misc.PowerupsLayer;
            Powerup.transform.position = PowerupCenter;
            Powerup.AddComponent<Rigidbody>().isKinematic = true;
            Box(Powerup, 0.1f, 0.1f, true);
            Powerup.AddComponent<Powerup>();

            var room = Child(root, "SpecialRoom");
            room.layer = Misc.SpecialRoomLayer;
            room.transform.position = SpecialRoomCenter;
            Box(room, 0.3f, 0.3f, true);
        }

        private static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go;
        }

        private static BoxCollider Box(GameObject go, float width, float height, bool isTrigger)
        {
            var box = go.AddComponent<BoxCollider>();
            box.size = new Vector3(width, height, 1f);
            box.isTrigger = isTrigger;
            return box;
        }

        /// <summary>
        /// Sets a serialized field, private ones included, as the scene file does.
        /// </summary>
        private static void Set(object target, string field, object value)
        {
            Field(target, field).SetValue(target, value);
        }

        private static T Get<T>(object target, string field)
        {
            return (T)Field(target, field).GetValue(target);
        }

        private static FieldInfo Field(object target, string field)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (info != null) return info;
            }
            throw new ArgumentException(target.GetType().Name + " has no field " + field);
        }

        /// <summary>
        /// What a player sees: the current screen with its text items, the game over text when
        /// that screen shows, and the player's position, active sprite and alpha.
        /// </summary>
        public string Describe()
        {
            var screen = ScreensManager.CurrentScreenType();
            var lines = new List<string>();
            var texts = Screens.TryGetValue(screen, out var shown) ? shown.transform.GetComponentsInChildren<TextMesh>().Select(t => t.text) : new string[0];
            lines.Add(string.Join(" | ", new[] {"screen: " + screen}.Concat(texts)));
            var sprite = Player.PlayerSprites.Active();
            var position = Player.transform.position;
            var facing = Player.Body.localScale.x < 0 ? "left" : "right";
            var state = $"player: ({position.x:F2}, {position.y:F2}) facing {facing}, sprite: {(sprite ? sprite.DefaultClip.name : "none")}";
            if (sprite) state += $"{(sprite.Playing ? " (playing)" : "")} alpha: {sprite.Sprite.color.a:F2}";
            if (sprite && sprite.Sprite.color.g < 1f) state += " tinted";
            if (!Powerup.activeSelf) state += " [powerup taken]";
            if (!Hat.gameObject.activeSelf) state += " [no hat]";
            if (!NonTriggerWallCollider.enabled) state += " [wall collider off]";
            if (PressToRest.gameObject.activeSelf) state += " [press to rest]";
            if (RandomTile.gameObject.activeSelf) state += " [tile " + RandomTile.GetComponent<tk2dSprite>().spriteId + "]";
            lines.Add(state);
            return string.Join(Environment.NewLine, lines);
        }
    }
}
