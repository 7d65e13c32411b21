// The host's part: the game scene's objects built in code with the values a scene would give
// them. Blank placeholders stand for art and sound.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the game scene in code and keeps references to the objects that Program and the tests
/// read or poke; only Build fills these fields.
/// </summary>
public class GameScene
{
    public GameManager game;
    public PlayerControl hero;
    public SoundManager sound;
    /// <summary>
    /// The AudioSource on the SoundManager object; its one-shot list is what the tests read to see
    /// which sounds played.
    /// </summary>
    public AudioSource sounds;
    public AudioSource music;
    public GoogleMobileAdsDemoScript ads;
    public DevilControl[] demons;
    public Collider2D stop;
    public EnemyControl enemy;
    public KillAllBehind killZone;
    public GotoScene buttons;

    /// <summary>
    /// Creates a named object, parents it and sets its position and active flag; x and y are world
    /// coordinates, since here a child does not follow its parent.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.transform.position = new Vector3(x, y, 0);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Puts a new component of type T on a new active object and returns the component, not the
    /// object.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0) where T : Component, new()
    {
        return Obj(name, parent, true, x, y).AddComponent<T>();
    }

    /// <summary>
    /// Makes count children, each with a Rigidbody2D and named name plus its index: Bodies("Piece",
    /// p, 3) gives Piece0, Piece1 and Piece2.
    /// </summary>
    static GameObject[] Bodies(string name, GameObject parent, int count)
    {
        return Enumerable.Range(0, count).Select(i => Add<Rigidbody2D>(name + i, parent).gameObject).ToArray();
    }

    /// <summary>
    /// Builds a walking demon at (x, 2) whose aim, pieces, blood and souls start inactive; the
    /// tests expect each of them to appear only after the demon is tapped or killed.
    /// </summary>
    static DevilControl Demon(string name, float x)
    {
        DevilControl d = Add<DevilControl>(name, null, x, 2);
        d.gameObject.AddComponent<Collider2D>();
        d.myAni = d.gameObject.AddComponent<Animator>();
        d.myAni.Play("walk");
        d.body = Obj("Body", d.gameObject);
        d.aim = Obj("Aim", d.gameObject, false);
        d.aimAni = d.aim.AddComponent<Animator>();
        d.breakParent = Obj("Pieces", d.gameObject, false);
        d.breakObj = Bodies("Piece", d.breakParent, 3);
        d.particleBlood = Obj("Blood", d.gameObject, false);
        d.soulParent = Obj("Souls", d.gameObject, false);
        d.souls = Bodies("Soul", d.soulParent, 2);
        d.breakForceMin = 50;
        d.breakForceMax = 100;
        d.breakTorqueMax = 30;
        d.moveSpeed = 1;
        d.soulForce = 40;
        d.soulDelayToShow = 1;
        return d;
    }

    // Loads the game scene (build index 1) and creates its objects.
    public static GameScene Build()
    {
        GameScene s = new GameScene();
        // Loading must come first: here LoadScene unloads every object that exists, so anything
        // made before this line would be destroyed.
        SceneManager.LoadScene(1);

        s.ads = Add<Camera>("Main Camera").gameObject.AddComponent<GoogleMobileAdsDemoScript>();
        // Tagged MainCamera so that Camera.main finds it.
        s.ads.tag = "MainCamera";

        s.sounds = Add<AudioSource>("SoundManager");
        // SoundManager must share the object with this AudioSource, because it plays through
        // GetComponent<AudioSource>() on its own object.
        s.sound = s.sounds.gameObject.AddComponent<SoundManager>();
        s.sound.clipTouch = new AudioClip { name = "touch" };
        s.sound.clipDemonExplode = new AudioClip { name = "demonExplode" };
        s.sound.clipNewRecord = new AudioClip { name = "newRecord" };
        s.sound.clipGameover = new AudioClip { name = "gameover" };
        s.sound.clipVictory = new AudioClip { name = "victory" };
        // The music source has to be the first child of the SoundManager object.
        s.music = Add<AudioSource>("Music", s.sounds.gameObject);
        s.music.Play();
        AudioSource monster = Add<AudioSource>("SoundEffect");
        monster.gameObject.AddComponent<SoundEffect>().Monster = monster;
        monster.Play();

        // Level 1 sits at index 0 of myLevelList; each obstacle prefab is a collider whose child
        // sprite is 4, 6 or 8 units wide, and the readers take the width from that first child.
        myLevel level = new myLevel { level = 1, obstaclePrefab = new GameObject[3] };
        level.sprBG = new[] { new Sprite("background1", 20, 10), new Sprite("background2", 20, 10) };
        for (int i = 0; i < 3; i++)
        {
            level.obstaclePrefab[i] = Add<Collider2D>("Obstacle" + i).gameObject;
            Add<SpriteRenderer>("Sprite", level.obstaclePrefab[i]).sprite = new Sprite("obstacle" + i, 4 + 2 * i, 3);
        }
        Add<LevelManager>("LevelManager").myLevelList = new[] { level };

        s.hero = Add<PlayerControl>("Hero");
        s.hero.myAni = s.hero.gameObject.AddComponent<Animator>();
        s.hero.myAni.Play("idle");
        s.hero.speed = 10;
        s.hero.fightTime = 0.3f;
        s.hero.circleTime = 0.3f;
        s.killZone = Add<KillAllBehind>("KillZone", null, -15);

        GameObject ui = Obj("UI");
        s.game = Add<GameManager>("GameManager");
        s.game.uiPanel = ui;
        s.game.txtSouls = Add<Text>("Souls", ui);
        s.game.txtBest = Add<Text>("Best", ui);
        s.game.aniCoinFlash = Add<Animator>("Coin", ui);
        s.game.gameoverPanel = Obj("GameOver", null, false);
        s.game.txtScore_gameover = Add<Text>("Score", s.game.gameoverPanel);
        s.game.txtBest_gameover = Add<Text>("Best", s.game.gameoverPanel);
        s.game.pausePanel = Obj("Pause", null, false);
        s.game.sptrBG = Add<SpriteRenderer>("Background");
        // The obstacle test expects a 2-unit gap between obstacles, and a new obstacle whenever
        // the last edge is less than 30 units ahead of the hero.
        s.game.lengDelta = 2;
        s.game.distanceToSpawn = 30;
        s.game.playerPos = s.hero.transform;
        Add<Submit_Leaderboard>("Leaderboard").Panel_Input = Obj("Panel_Input", null, false);

        // Two stops at x 4 and 18 bound the demons, which start at 8 and 14; the walking tests
        // expect a demon to reverse when it enters one.
        s.stop = Add<Collider2D>("Stop", null, 4, 2);
        s.stop.tag = "stop";
        Add<Collider2D>("Stop", null, 18, 2).tag = "stop";
        s.demons = new[] { Demon("Demon1", 8), Demon("Demon2", 14) };
        s.enemy = Add<EnemyControl>("Enemy", null, 20, 4);
        s.enemy.gameObject.AddComponent<Collider2D>();
        s.buttons = Add<GotoScene>("Buttons");
        return s;
    }
}
