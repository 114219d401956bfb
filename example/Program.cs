// The start: does Unity's part for one scene of the game. It builds the scene in code from the
// game's scripts, each object inactive while its components are added and set, then activated, as
// a scene load does, plays it on the engine stand-in and prints what happens. Sprites are blank
// placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the scene's objects after Build returns, so Main can drive them and Report can read them;
/// speaker is the SoundManager object's AudioSource, and its list of played clips gives the sounds.
/// </summary>
public class Level
{
    public GameObject ship, pointer, radar, orb, shockwave, camera, gameover, section, spike, vspike, wedge, coin, trap;
    public AudioSource speaker;

    /// <summary>
    /// A theme from 1 to 6 sets ThemeChanger's flag and PlayerPrefs "ST(n)" first, as the game's theme
    /// menu would; any other number leaves the game's default.
    /// </summary>
    public static Level Build(int theme)
    {
        if (theme >= 1 && theme <= 6)
        {
            // GetField finds the public field theme1 to theme6 by name, and the null target sets
            // it as a static field. Both settings come before any object exists, so they are in
            // place when ThemeChanger's scripts wake.
            typeof(ThemeChanger).GetField("theme" + theme).SetValue(null, true);
            PlayerPrefs.SetInt("ST" + theme, 1);
        }
        Level level = new Level();
        level.orb = Load("Orb", g => { Draw(g); g.transform.localScale = Vector3.zero; });
        level.radar = Load("RadarnPointer", Draw);
        level.pointer = Load("Pointer_ship", g => g.transform.position = new Vector3(2, 0, 0));
        level.shockwave = Load("Shockwave", g => { g.AddComponent<ParticleSystem>(); g.AddComponent<shockwave>(); });
        // Built after the orb, radar, pointer and shockwave, so every field set below refers to an
        // existing object before Load's SetActive(true) wakes the Ship script.
        level.ship = Load("Ship", g =>
        {
            g.AddComponent<SpriteRenderer>().sprite = Blank("ShipT5");
            SpriteSlicer slicer = g.AddComponent<SpriteSlicer>();
            slicer.sliceDimensions = new Vector2(4, 4);
            slicer.explosionForceRange = new Vector2(50, 150);
            slicer.explosionUpliftRange = new Vector2(0, 50);
            slicer.angularVelocityRange = new Vector2(50, 200);
            slicer.killDelay = 1.5f;
            Ship ship = g.AddComponent<Ship>();
            ship.scaledownto = 0.1f;
            ship.scalebackto = 1;
            ship.orbscale = new Vector3(1.5f, 1.5f, 1.5f);
            ship.RadarnPointer = level.radar;
            ship.orb = level.orb;
            ship.Pointer_ship = level.pointer;
            ship.shockwave = level.shockwave;
            ship.ShipT1 = Blank("ShipT1");
            ship.ShipT2 = Blank("ShipT2");
            ship.ShipT3 = Blank("ShipT3");
            ship.ShipT4 = Blank("ShipT4");
            ship.ShipT5 = Blank("ShipT5");
        });
        // CameraFollow2D.Start stores this position and LateUpdate replaces only its x with the
        // ship's, so the camera keeps y 0 and z -10.
        level.camera = Load("Main Camera", g =>
        {
            g.transform.position = new Vector3(0, 0, -10);
            g.AddComponent<Camera>();
            // Must be set before activation: LateUpdate reads target.position every frame without
            // a null check.
            g.AddComponent<CameraFollow2D>().target = level.ship.transform;
        }, "MainCamera");
        // Made without Load because it must stay inactive; GameManager.GameOver activates it, and
        // Report prints activeSelf as shown or hidden.
        level.gameover = new GameObject("GameOverScreen");
        level.gameover.SetActive(false);
        Load("GameManager", g =>
        {
            GameManager manager = g.AddComponent<GameManager>();
            // GameManager.Start copies this into sector.secspeed on the first frame; GameOver sets
            // that to 0.
            manager.levelspeed = 2;
            manager.gameoverscreen = level.gameover;
        });
        Load("SoundManager", g =>
        {
            level.speaker = g.AddComponent<AudioSource>();
            // SoundManager.PlaySFX looks clips up by name, so only these three names make a sound.
            g.AddComponent<SoundManager>().clips = new[] { "warpSound", "pickup", "ShipDestroyedSound" }
                .Select(name => AudioClip.Create(name, 4410, 1, 44100, false)).ToArray();
        });
        Load("ThemeChanger", g =>
        {
            ThemeChanger themes = g.AddComponent<ThemeChanger>();
            themes.FG = Layer("FG", -4);
            themes.MS = Layer("MS", -3);
            themes.MS2G = Layer("MS2G", 0);
            themes.FGE = Sprites("FGE");
            themes.MSE = Sprites("MSE");
            themes.MS2E = Sprites("MS2E");
            themes.score = Load("score", t => t.AddComponent<Text>());
            themes.coins = Load("coins", t => t.AddComponent<Text>());
            themes.Todaysbest = Load("Todaysbest", t => t.AddComponent<Text>()).GetComponent<Text>();
            themes.Topscore = Load("Topscore", t => t.AddComponent<Text>()).GetComponent<Text>();
            themes.Line = Load("Line", Draw);
            themes.Line2 = Load("Line2", Draw);
        });
        level.section = Load("Sector", g => { g.transform.position = new Vector3(8, 0, 0); g.AddComponent<sector>(); });
        // Load sets the position before parenting, and SetParent keeps the world position, so the
        // spike is at (8, 3, 0) in the world, or (0, 3, 0) from the sector at x 8, and moves as
        // the sector scrolls; the vspike, wedge and coin work the same way.
        level.spike = Load("Spike", g => { Draw(g); g.AddComponent<Spike>(); }, "spike", level.section, new Vector3(8, 3, 0));
        level.vspike = Load("Vspike", g =>
        {
            Draw(g);
            g.AddComponent<Animator>();
            Vspike vspike = g.AddComponent<Vspike>();
            vspike.vspikedown = true;
            vspike.animationSpeed = 1.5f;
            vspike.delay = 0.5f;
        }, "spike", level.section, new Vector3(10, -3, 0));
        level.wedge = Load("Wedgespike", g =>
        {
            Draw(g);
            Wedgespike wedge = g.AddComponent<Wedgespike>();
            wedge.pos = level.section.transform;
            wedge.Height = 2;
        }, "spike", level.section, new Vector3(12, 0, 0));
        // Nothing here detects collisions: Main passes these colliders straight to the ship's
        // OnTriggerEnter2D, and the tag marks one as a coin and the other as a spike.
        level.coin = Load("Coin", g => g.AddComponent<BoxCollider2D>(), "Coin", level.section, new Vector3(9, 1, 0));
        level.trap = Load("Spike in the way", g => g.AddComponent<BoxCollider2D>(), "spike", null, new Vector3(4, 0, 0));
        return level;
    }

    /// <summary>
    /// While the object is inactive, AddComponent in setup wakes nothing; SetActive(true) then runs
    /// Awake on the object's scripts and its active children's, with every field already set, and
    /// Start waits for the first Engine frame.
    /// </summary>
    static GameObject Load(string name, System.Action<GameObject> setup, string tag = "Untagged", GameObject parent = null, Vector3 position = default)
    {
        GameObject g = new GameObject(name) { tag = tag };
        g.SetActive(false);
        g.transform.position = position;
        if (parent != null)
            g.transform.SetParent(parent.transform);
        setup(g);
        g.SetActive(true);
        return g;
    }

    static void Draw(GameObject g)
    {
        g.AddComponent<SpriteRenderer>().sprite = Blank(g.name);
    }

    /// <summary>
    /// Five objects named name0 to name4, four units apart: Layer("FG", -4) puts FG0 at (0, -4, 1)
    /// and FG4 at (16, -4, 1).
    /// </summary>
    static GameObject[] Layer(string name, float y)
    {
        return Enumerable.Range(0, 5).Select(i => Load(name + i, Draw, "Untagged", null, new Vector3(i * 4, y, 1))).ToArray();
    }

    static Sprite[] Sprites(string name)
    {
        return Enumerable.Range(0, 5).Select(i => Blank(name + i)).ToArray();
    }

    /// <summary>A white 8 by 8 placeholder, one unit across.</summary>
    public static Sprite Blank(string name)
    {
        Texture2D texture = new Texture2D(8, 8);
        texture.SetPixels(Enumerable.Repeat(new Color(1, 1, 1, 1), 64).ToArray());
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, 8, 8), new Vector2(.5f, .5f), 8);
        sprite.name = name;
        return sprite;
    }
}

public static class Program
{
    /// <summary>
    /// How many of speaker.played's clips earlier Reports have printed, so each Report lists only
    /// the new sounds.
    /// </summary>
    static int heard;

    /// <summary>Optional argument: the theme number, 1 to 6.</summary>
    public static void Main(string[] args)
    {
        // int.Parse throws on an argument that is not a number; no argument gives 0, and 0 or any
        // number outside 1 to 6 leaves the default theme.
        int theme = args.Length > 0 ? int.Parse(args[0]) : 0;
        Level level = Level.Build(theme);

        // One second is 50 frames of 0.02 s; the first frame runs every script's Start.
        Engine.Run(1);
        System.Console.WriteLine("theme {0}: camera {1}, ship sprite {2}, shockwave {3}", theme >= 1 && theme <= 6 ? theme.ToString() : "default",
            (Color32)level.camera.GetComponent<Camera>().backgroundColor, level.ship.GetComponent<SpriteRenderer>().sprite.name,
            (Color32)level.shockwave.GetComponent<ParticleSystem>().startColor);
        Report(level, "1 s of play");

        // The pointer is at (3, 1.5) only while tapbtn runs; it moves before any frame, so every
        // frame after the tap finds it at (-2, -2).
        level.pointer.transform.position = new Vector3(3, 1.5f, 0);
        level.ship.GetComponent<Ship>().tapbtn();
        level.pointer.transform.position = new Vector3(-2, -2, 0);
        Report(level, "tap, pointer at (3, 1.5) then moved away");
        Engine.Run(0.5f);
        Report(level, "0.5 s after the tap");

        // Calls OnTriggerEnter2D, private or not, on each of the ship's scripts that has it, with
        // the coin's collider as the argument.
        level.ship.SendMessage("OnTriggerEnter2D", level.coin.GetComponent<Collider2D>());
        Report(level, "ship touches the coin");

        level.ship.SendMessage("OnTriggerEnter2D", level.trap.GetComponent<Collider2D>());
        Report(level, "ship touches the spike");
        Engine.Run(3);
        Report(level, "3 s later");
    }

    static void Report(Level level, string step)
    {
        Transform ship = level.ship.transform;
        // With two clips already heard and three played, Skip(heard) lists only the third.
        string sounds = string.Join(", ", level.speaker.played.Skip(heard).Select(clip => clip.name));
        heard = level.speaker.played.Count;
        // chunks counts the Rigidbody2D components on active objects; the ship reads as sliced
        // once it is inactive.
        System.Console.WriteLine("{0}: ship {1} at {2} scale {3:F2} | orb {4:F2} | sounds [{5}] | coins {6} | chunks {7} | sector x {8:F2} "
            + "(active {9}), spike at {10} turned {11:F1}, vspike at {12} {13}, wedge at {14} | game over {15}",
            step, level.ship.activeSelf ? "whole" : "sliced", ship.position, ship.localScale.x, level.orb.transform.localScale.x, sounds,
            GameManager.coinscore, UnityEngine.Object.FindObjectsOfType<Rigidbody2D>().Length, level.section.transform.position.x,
            level.section.activeSelf, level.spike.transform.position, level.spike.transform.eulerAngles.z, level.vspike.transform.position,
            level.vspike.GetComponent<Animator>().state ?? "waiting", level.wedge.transform.position, level.gameover.activeSelf ? "shown" : "hidden");
    }
}
