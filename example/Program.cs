// The start: does the engine's part. It builds the two scenes as the scene files would hold them,
// then plays a short session through the real scripts, frame by frame, with a finger's drags.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using myFishsGame;

Scenes.Register();
// Starts from no saved progress, so the unlocked level, the lives and the catch count fall back to
// their defaults.
PlayerPrefs.DeleteAll();
Scenes.Play(1);
Scenes.Show("level 1 chosen");
// Level 1's target score is 5, so these five catches fill the slider.
foreach (var fish in Scenes.Fishes(myFishs.fishLvState.lv0).Take(5))
{
    Scenes.DragTo(fish.transform.position);
    Scenes.Show("ate a lv0 fish");
}
Scenes.DragTo(Scenes.Fishes(myFishs.fishLvState.lv3).First().transform.position);
Scenes.Show("bitten by a lv3 fish");
Scenes.Find("HuntButton").GetComponent<Button>().Click();
while (MoveObject2.isHunting) Engine.Frame(Scenes.dt);
Scenes.Show("after the hunt");

/// <summary>The scenes, and what a player's finger and eyes do with them.</summary>
public static class Scenes
{
    public const float dt = 0.05f;

    public static void Register()
    {
        Engine.scenes[1] = LevelSelect;
        Engine.scenes[2] = Game;
    }

    static void LevelSelect()
    {
        // Level buttons play this clip, and the tests count it by its name.
        MainCamera().GetComponent<AudioSource>().clip = new AudioClip { name = "click" };
        new GameObject("LoadLevel").AddComponent<LoadLevel>().level = 2;
        string[] names = { "Shallows", "Reef", "Deep" };
        for (int i = 0; i < 3; i++)
        {
            var button = new GameObject("Level" + (i + 1));
            button.AddComponent<Button>();
            var level = button.AddComponent<SettingLevel>();
            level.lvlCurrent = i + 1;
            // Targets of 5, 8 and 11 for levels 1 to 3.
            level.lvlCurrentScore = 5 + 3 * i;
            level.levelName = names[i];
            // It is a child so that GetComponentInChildren<Text> on the button finds this label.
            Label(button.name + "Label").transform.parent = button.transform;
        }
    }

    static void Game()
    {
        var player = new GameObject("Player");
        player.AddComponent<CircleCollider2D>();
        player.AddComponent<Animator>();
        var sprite = new GameObject("PlayerSprite") { tag = "objSpriteRender" };
        sprite.transform.parent = player.transform;
        sprite.AddComponent<Animator>();
        sprite.AddComponent<ControlRenderSprite>().cdTime = 1f;
        var sounds = new GameObject("Sounds");
        sounds.AddComponent<AudioSource>();
        var fish = player.AddComponent<MoveObject2>();
        fish.player = player;
        // With dt 0.05, a drag of 100 moves 0.2 × 0.05 × 100 = 1 unit, and DragTo relies on this.
        fish.speed = 0.2f;
        fish.hungtingTime = 3;
        fish.otherSoundPlayHere2 = sounds;
        fish.onEat = new AudioClip { name = "eat" };
        fish.onDie = new AudioClip { name = "die" };
        fish.onUp = new AudioClip { name = "up" };
        // The camera comes after the player, so that it follows where the player is this frame.
        var camera = MainCamera();
        var effects = camera.AddComponent<YummyManager>();
        effects.Yummy1 = Prefab("Yummy1");
        effects.Yummy2 = Prefab("Yummy2");
        effects.Yummy3 = Prefab("Yummy3");
        effects.Oop = Prefab("Oop");
        var follow = camera.AddComponent<moveCamera>();
        follow.followGameObject = player;
        follow.speed = 0.2f;

        var menu = new GameObject("GameMenu").AddComponent<GameMenu>();
        menu.player = fish;
        fish.gameMenu = menu;
        menu.SlideLevelFish = new GameObject("Slider");
        menu.SlideLevelFish.AddComponent<UISlider>();
        menu.scoreText = Label("Score");
        menu.liveText = Label("Lives");
        menu.lvlNameText = Label("LevelName");
        menu.huntButton = new GameObject("HuntButton").AddComponent<Button>();
        Label("HuntLabel").transform.parent = menu.huntButton.transform;

        // Fish swim in rows of their own: lv0 at y 2 to 4 and -2 to -4, the others at 5 and -5.
        var lv0 = myFishs.fishLvState.lv0;
        var school = new[] { (lv0, 4f), (lv0, 3f), (lv0, 2f), (lv0, -2f), (lv0, -3f), (lv0, -4f),
            (myFishs.fishLvState.lv1, 5f), (myFishs.fishLvState.lv1, -5f), (myFishs.fishLvState.lv2, 5f), (myFishs.fishLvState.lv3, -5f) };
        for (int i = 0; i < school.Length; i++)
        {
            var swimmer = new GameObject("Fish" + i) { tag = "fishHunted" };
            // Fish alternate sides and sit farther out each time: Fish0 at x -1, Fish1 at 1.7,
            // Fish2 at -2.4.
            swimmer.transform.position = new Vector3((i % 2 == 0 ? -1 : 1) * (1 + 0.7f * i), school[i].Item2, 0);
            // A fish touches the player's default 0.5 radius once the centres are under 0.8 apart.
            swimmer.AddComponent<CircleCollider2D>().radius = 0.3f;
            var hunted = swimmer.AddComponent<MoveFishHun>();
            hunted.currentLvFish = school[i].Item1;
            hunted.speed = 0.5f;
        }

        var cross = new GameObject("Cross").AddComponent<moveCross>();
        cross.speed = 0.2f;
        cross.gun = new GameObject("Gun");
        cross.gun.transform.position = new Vector3(0, -4, 0);
        new GameObject("Particles").AddComponent<translateParticles>().speed = 0.5f;
    }

    static GameObject MainCamera()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        return camera;
    }

    static Text Label(string name) => new GameObject(name).AddComponent<Text>();

    // An effect kept out of the scene, as a prefab is, until YummyManager instantiates it.
    static GameObject Prefab(string name)
    {
        var effect = new GameObject(name);
        effect.AddComponent<SpriteRenderer>();
        effect.AddComponent<YummyControl>();
        // Off the list, it gets no Start or Update and no collisions, so only its clones act.
        Engine.objects.Remove(effect);
        return effect;
    }

    /// <summary>
    /// Throws if no loaded object has the name.
    /// </summary>
    public static GameObject Find(string name) => Engine.objects.First(o => o.name == name);
    public static MoveObject2 Player => Find("Player").GetComponent<MoveObject2>();
    /// <summary>
    /// Only active fish count: an eaten one drops out, so index 0 moves on to the next.
    /// </summary>
    public static GameObject[] Fishes(myFishs.fishLvState level) =>
        GameObject.FindGameObjectsWithTag("fishHunted").Where(f => f.GetComponent<MoveFishHun>().currentLvFish == level).ToArray();

    public static Touch Drag(float x, float y) => new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(x, y) };

    /// <summary>From the level select, a tap on the level's button; the game scene is running after.</summary>
    public static void Play(int level)
    {
        // The first frame builds the level select and runs its Start methods before the tap.
        Application.LoadLevel(1);
        Engine.Frame(dt);
        Find("Level" + level).GetComponent<Button>().Click();
        // One frame lets LoadLevel ask for the game scene, which is built as that frame ends; one
        // more starts its scripts.
        Engine.Frame(dt);
        Engine.Frame(dt);
    }

    /// <summary>One drag, in one frame, that takes the player to the place.</summary>
    public static void DragTo(Vector3 place)
    {
        var from = Player.transform.position;
        // The drag is divided by the player's move per unit of drag: 0.2 × 0.05 = 0.01, so 3 units
        // need a drag of 300.
        float scale = Player.speed * dt;
        Engine.Frame(dt, Drag((place.x - from.x) / scale, (place.y - from.y) / scale));
    }

    public static void Show(string step)
    {
        var player = Player;
        var menu = Find("GameMenu").GetComponent<GameMenu>();
        // The gun's local up is where it aims.
        var gun = Find("Gun").transform.rotation * new Vector3(0, 1, 0);
        Console.WriteLine($"{step}: score {menu.scoreText.text}, slider {menu.SlideLevelFish.GetComponent<UISlider>().value:0.00}, " +
            $"{player.currentLvState} size {Math.Abs(player.transform.localScale.x):0.00}, lives {menu.liveText.text}, " +
            $"unlocked {PlayerPrefs.GetInt("lvlCurrentUnlocked", 1)}, caught {menu.huntButton.GetComponentInChildren<Text>().text}, " +
            $"effects [{string.Join(" ", Engine.objects.Where(o => o.name.EndsWith("(Clone)")).Select(o => o.name))}], " +
            $"sounds [{string.Join(" ", Engine.played.Select(c => c.name))}], player {Pos(player.transform.position)}, " +
            $"camera {Pos(Find("Main Camera").transform.position)}, cross {Pos(Find("Cross").transform.position)}, gun aims {Pos(gun)}");
        // This way each step lists only the sounds played since the last one.
        Engine.played.Clear();
    }

    static string Pos(Vector3 v) => $"({v.x:0.0}, {v.y:0.0})";
}
