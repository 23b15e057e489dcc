// The host's part, since the engine's scenes are not written: creates the assets once and builds the
// scene "Game" in code, setting each component's fields by name as the engine's loader does.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Scripts.Cameras;
using Scripts.Inventory;
using Scripts.Quests;
using Scripts.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Holds the assets for the whole run and the objects of the scene now loaded. The assets are
    /// not GameObjects, so a scene reload leaves them and their wiring in place. Build refills the
    /// scene dictionaries and fields with new objects on each load, so a reference kept from before
    /// a reload points at a destroyed object.
    /// </summary>
    public class Game
    {
        /// <summary>
        /// Game seconds per frame; Wait turns seconds into frames with it, so 2.4 s gives 24
        /// frames.
        /// </summary>
        public const float Step = 0.1f;

        /// <summary>
        /// Initializers run before the constructor body, so every asset is created, with its
        /// OnEnable already sent, before any of the wiring below.
        /// </summary>
        public readonly MouseManager mouseManager = Asset<MouseManager>("mouse");
        public readonly QuestLogManager questLogManager = Asset<QuestLogManager>("log");
        public readonly QuestAssetsSet questAssetsSet = Asset<QuestAssetsSet>("quests");
        public readonly CameraManager cameraManager = Asset<CameraManager>("camera");
        public readonly CameraZoomAsset zoom = Asset<CameraZoomAsset>("zoom");
        public readonly InventoryManager inventoryManager = Asset<InventoryManager>("inventory");
        /// <summary>
        /// Keyed by the names in the constructor's loop; Program's activate and complete commands
        /// look names up here.
        /// </summary>
        public readonly Dictionary<string, QuestAsset> quests = new Dictionary<string, QuestAsset>();
        public readonly Dictionary<string, InventoryItem> items = new Dictionary<string, InventoryItem>();

        /// <summary>
        /// The QuestShowed and QuestCrossOut events heard, for the host to show and clear.
        /// </summary>
        public readonly List<string> heard = new List<string>();

        // The current scene's objects, built anew on each load of "Game".
        public readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
        public readonly Dictionary<string, CursorHover> hovers = new Dictionary<string, CursorHover>();
        /// <summary>
        /// Not cleared by Build, so every load reuses one texture per name; Describe prints the
        /// current cursor texture's name.
        /// </summary>
        private readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
        public readonly Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();
        public CursorGraphics cursorGraphics;
        public QuestLogView log;
        public RectTransform logTransform;
        public CanvasGroup clickBlocker, fader;
        public GameObject opener, content;
        public FinishController finish;

        /// <summary>
        /// The order matters: the assets are wired and the builder is registered, then LoadScene
        /// only marks the scene as pending. The single frame then unloads, builds and wakes the
        /// scene and runs Start and Update. Without that frame, hovers and objects would still be
        /// empty.
        /// </summary>
        public Game()
        {
            questLogManager.questAssetsSet = questAssetsSet;
            // Each event appends a line such as showed:key to heard; Program clears it after each
            // printed line, but the tests never do.
            questLogManager.QuestShowed += quest => heard.Add("showed:" + quest.name);
            questLogManager.QuestCrossOut += quest => heard.Add("crossed-out:" + quest.name);
            zoom.cameraManager = cameraManager;
            items["shovel"] = Asset<InventoryItem>("shovel");
            // Only letter starts activated; the tests expect this state to come back after a
            // restart reloads the scene.
            foreach (var (name, startActivated) in new[] { ("letter", true), ("key", false), ("boat", false) })
            {
                var quest = quests[name] = Asset<QuestAsset>(name);
                quest.questLogManager = questLogManager;
                quest.startActivated = startActivated;
                questAssetsSet.Add(quest);
            }
            // LoadPending looks the name up among its builders, so the scene must be registered
            // before the frame that loads it.
            SceneManager.Register("Game", Build);
            SceneManager.LoadScene("Game");
            Engine.Frame(Step);
        }

        /// <summary>
        /// Runs Math.Round(seconds / Step) frames: Wait(3.1f) runs 31 frames, Wait(0.2f) runs 2,
        /// and Wait(0.04f) runs none.
        /// </summary>
        public void Wait(float seconds)
        {
            for (var frame = 0; frame < System.Math.Round(seconds / Step); frame++)
                Engine.Frame(Step);
        }

        /// <summary>
        /// Runs inside the scene load while building is on, so AddComponent wakes nothing. The
        /// fields set by Add are therefore in place before Awake and OnEnable, which the load sends
        /// after this returns. The dictionaries are cleared first because their entries are the
        /// previous load's destroyed objects.
        /// </summary>
        private void Build()
        {
            objects.Clear();
            hovers.Clear();
            sources.Clear();

            Add<MouseController>(new GameObject("mouse"), ("mouseManager", mouseManager), ("cameraManager", cameraManager));
            // Drag and Invisible get no pressed texture; the tests expect click-pressed while the
            // button is held over the door.
            cursorGraphics = Add<CursorGraphics>(new GameObject("cursor"), ("mouseManager", mouseManager), ("cursorTextures", new[]
            {
                Cursor(CursorType.Normal, "normal", "normal-pressed"),
                Cursor(CursorType.Click, "click", "click-pressed"),
                Cursor(CursorType.Drag, "drag", null),
                Cursor(CursorType.Invisible, "invisible", null)
            }));
            // Door and crate each get an enabled Collider2D, so two colliders count toward
            // Describe's total.
            foreach (var (name, type) in new[] { ("door", CursorType.Click), ("crate", CursorType.Drag) })
            {
                var gameObject = objects[name] = new GameObject(name);
                gameObject.AddComponent<Collider2D>();
                hovers[name] = Add<CursorHover>(gameObject, ("mouseManager", mouseManager), ("cursorType", type));
            }

            var logObject = new GameObject("log");
            logTransform = logObject.AddComponent<RectTransform>();
            logTransform.sizeDelta = new Vector2(0, 400);
            clickBlocker = new GameObject("click-blocker").AddComponent<CanvasGroup>();
            opener = new GameObject("opener");
            // The Image is made on the log object here and handed in; the tests read its
            // raycastTarget to tell the open log from the closed one.
            log = Add<QuestLogView>(logObject, ("questLogManager", questLogManager), ("questAssetsSet", questAssetsSet),
                ("logTransform", logTransform), ("logImage", logObject.AddComponent<Image>()),
                ("clickBlocker", clickBlocker), ("opener", opener));

            // Only music loops and starts at build, so playing lists just music until other
            // sources start.
            foreach (var name in new[] { "ahoj", "music", "final-music", "finish" })
                sources[name] = new GameObject(name).AddComponent<AudioSource>();
            sources["music"].loop = true;
            sources["music"].Play();
            fader = new GameObject("fader").AddComponent<CanvasGroup>();
            fader.alpha = 0;
            fader.blocksRaycasts = false;
            content = new GameObject("content");
            finish = Add<FinishController>(new GameObject("finish-controller"), ("cameraManager", cameraManager),
                ("questLogManager", questLogManager), ("fader", fader), ("content", content),
                ("ahojSource", sources["ahoj"]), ("musicSource", sources["music"]),
                ("finalMusicSource", sources["final-music"]), ("finishSource", sources["finish"]));

            // Each object is stored under its name in the same expression that adds its component;
            // the tests expect chest to be hidden after the load while key is not activated.
            Add<ActivateWithQuest>(objects["chest"] = new GameObject("chest"), ("cameraManager", cameraManager), ("questAsset", quests["key"]));
            Add<DeactivateWithQuestCompleted>(objects["note"] = new GameObject("note"), ("cameraManager", cameraManager), ("questAsset", quests["letter"]));
            Add<DeactivateWithInventoryItem>(objects["shovel"] = new GameObject("shovel"), ("cameraManager", cameraManager),
                ("inventoryManager", inventoryManager), ("inventoryItem", items["shovel"]));
        }

        /// <summary>
        /// A null pressed name gives a null texture instead of creating one.
        /// </summary>
        private CursorGraphics.CursorTexture Cursor(CursorType type, string normal, string pressed) => new CursorGraphics.CursorTexture
        {
            cursorType = type,
            normal = Texture(normal),
            pressed = pressed == null ? null : Texture(pressed)
        };

        /// <summary>
        /// A blank placeholder texture, kept by name for the host to show.
        /// </summary>
        private Texture2D Texture(string name) => textures.TryGetValue(name, out var texture) ? texture : textures[name] = new Texture2D { name = name };

        /// <summary>
        /// CreateInstance sends OnEnable before the name is set, so OnEnable sees no name yet.
        /// </summary>
        private static T Asset<T>(string name) where T : ScriptableObject, new()
        {
            var asset = ScriptableObject.CreateInstance<T>();
            asset.name = name;
            return asset;
        }

        /// <summary>
        /// Sets each named field by reflection, private ones included. GetField finds public fields
        /// and private fields declared on T itself; a name it does not find gives null, and
        /// SetValue then throws NullReferenceException.
        /// </summary>
        private static T Add<T>(GameObject gameObject, params (string field, object value)[] fields) where T : Component, new()
        {
            var component = gameObject.AddComponent<T>();
            foreach (var (field, value) in fields)
                typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
            return component;
        }

        /// <summary>
        /// One line of what the player sees and hears.
        /// </summary>
        public string Describe() =>
            $"cursor={UnityEngine.Cursor.Current?.name} log={logTransform.anchoredPosition.y:0} " +
            $"blocker={clickBlocker.alpha:0.00}{(clickBlocker.blocksRaycasts ? " blocking" : "")} " +
            $"opener={(opener.activeSelf ? "shown" : "hidden")} fader={fader.alpha:0.00} music={sources["music"].volume:0.00} " +
            $"playing={string.Join(",", sources.Where(s => s.Value.isPlaying).Select(s => s.Key))} " +
            $"content={(content.activeSelf ? "shown" : "hidden")} " +
            $"active={string.Join(",", objects.Where(o => o.Value.activeSelf).Select(o => o.Key))} " +
            $"colliders={Object.FindObjectsOfType<Collider2D>().Count(c => c.enabled)} heard={string.Join(",", heard)}";
    }
}
