using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using myFishsGame;
using Xunit;

// The stand-in engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The jobs of the game, each on the example's scenes, as the program joins them.</summary>
public class GameTests
{
    const float dt = Scenes.dt;

    /// <summary>
    /// Each test gets fresh saved prefs and a fresh sound list; Scenes.Play or LoadLevel rebuilds
    /// the scene.
    /// </summary>
    public GameTests()
    {
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        Engine.played.Clear();
    }

    static Button Level(int n) => Scenes.Find("Level" + n).GetComponent<Button>();
    static GameMenu Menu => Scenes.Find("GameMenu").GetComponent<GameMenu>();
    static float Slider => Menu.SlideLevelFish.GetComponent<UISlider>().value;
    static Transform Fish(myFishs.fishLvState level, int n) => Scenes.Fishes(level)[n].transform;
    static int Heard(string clip) => Engine.played.Count(c => c.name == clip);
    static GameObject Effect(string name) => Engine.objects.FirstOrDefault(o => o.name == name + "(Clone)");

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame(dt);
    }

    [Fact]
    public void LevelSelectLetsOnlyUnlockedLevelsBeChosen()
    {
        PlayerPrefs.SetInt("lvlCurrentUnlocked", 2);
        Application.LoadLevel(1);
        Engine.Frame(dt);
        Assert.Equal(new[] { true, true, false }, new[] { 1, 2, 3 }.Select(n => Level(n).interactable));
        Assert.Equal("Reef", Level(2).GetComponentInChildren<Text>().text);

        PlayerPrefs.DeleteAll();
        // This is static, so DeleteAll does not reset it.
        myFishs.currentLvlPlaying = 0;
        Application.LoadLevel(1);
        Engine.Frame(dt);
        // On a locked button, no level is stored, no click sound plays, and the level select
        // stays.
        Level(2).Click();
        Engine.Frame(dt);
        Assert.Equal(new[] { true, false }, new[] { 1, 2 }.Select(n => Level(n).interactable));
        Assert.Equal(0, myFishs.currentLvlPlaying);
        Assert.Empty(Engine.played);
        Assert.NotNull(Scenes.Find("Level1"));
    }

    [Fact]
    public void ChoosingALevelStoresItAndLoadsTheGameScene()
    {
        PlayerPrefs.SetInt("lvlCurrentUnlocked", 2);
        PlayerPrefs.SetInt("playerLive", 3);
        Application.LoadLevel(1);
        Engine.Frame(dt);
        Level(2).Click();
        Assert.Equal(2, myFishs.currentLvlPlaying);
        // Level 2's target is 5 + 3 × 1.
        Assert.Equal(8, PlayerPrefs.GetInt("currentLvlScore"));
        Assert.Equal("Reef", PlayerPrefs.GetString("LvlName"));
        Assert.Equal(1, Heard("click"));
        Frames(2);
        Assert.Equal("Reef", Menu.lvlNameText.text);
        Assert.Equal("3", Menu.liveText.text);
    }

    [Fact]
    public void DragSteersAndFacesThePlayerWithinTheBounds()
    {
        Scenes.Play(1);
        var player = Scenes.Player.transform;
        Engine.Frame(dt, Scenes.Drag(100, -50));
        Engine.Frame(dt);
        // 100 × 0.2 × 0.05 gives 1, and -50 gives -0.5.
        Assert.Equal((1f, -0.5f), (player.position.x, player.position.y));
        Assert.True(player.localScale.x < 0);
        Engine.Frame(dt, Scenes.Drag(-5000, 5000));
        Engine.Frame(dt);
        Assert.Equal((-8f, 5f), (player.position.x, player.position.y));
        Assert.True(player.localScale.x > 0);
    }

    [Fact]
    public void EatingASmallerFishScoresAndShowsTheCatch()
    {
        Scenes.Play(1);
        var fish = Fish(myFishs.fishLvState.lv0, 0).gameObject;
        Scenes.DragTo(fish.transform.position);
        Assert.False(fish.activeSelf);
        Assert.Equal(1, Heard("eat"));
        // A score of 1 against level 1's target of 5 fills a fifth.
        Assert.Equal(("1", 0.2f), (Menu.scoreText.text, Slider));
        Assert.Equal(1, PlayerPrefs.GetInt("countFishHunted"));
        Assert.Equal("1", Menu.huntButton.GetComponentInChildren<Text>().text);
        var effect = Effect("Yummy1");
        Engine.Frame(dt);
        // The effect is hidden one frame in, shown two frames later, and gone between 29 and 31
        // frames.
        Assert.False(effect.GetComponent<SpriteRenderer>().enabled);
        Frames(2);
        Assert.True(effect.GetComponent<SpriteRenderer>().enabled);
        Frames(26);
        Assert.Contains(effect, Engine.objects);
        Frames(2);
        Assert.DoesNotContain(effect, Engine.objects);
    }

    [Fact]
    public void TheSliderGrowsThePlayerAboveThreeAndSixTenths()
    {
        Scenes.Play(1);
        PlayerPrefs.SetInt("currentLvlScore", 10);
        var player = Scenes.Player;
        // A score of 3 of 10 (0.3) keeps lv1 and scale 0.6 with no up sound; the next catch makes
        // 4 of 10 and grows the player to lv2.
        player.scoreHunted = 2;
        Scenes.DragTo(Fish(myFishs.fishLvState.lv0, 0).position);
        Assert.Equal((myFishs.fishLvState.lv1, 0.6f, 0), (player.currentLvState, player.transform.localScale.y, Heard("up")));
        Scenes.DragTo(Fish(myFishs.fishLvState.lv0, 0).position);
        Assert.Equal((myFishs.fishLvState.lv2, 0.81f, 1), (player.currentLvState, player.transform.localScale.y, Heard("up")));
        player.scoreHunted = 5;
        // A lv1 fish shows Yummy2 and, at this score, brings no growth.
        Scenes.DragTo(Fish(myFishs.fishLvState.lv1, 0).position);
        Assert.Equal((myFishs.fishLvState.lv2, 0.81f, 1), (player.currentLvState, player.transform.localScale.y, Heard("up")));
        Assert.NotNull(Effect("Yummy2"));
        Scenes.DragTo(Fish(myFishs.fishLvState.lv0, 0).position);
        Assert.Equal((myFishs.fishLvState.lv3, 1.2f, 2), (player.currentLvState, player.transform.localScale.y, Heard("up")));
    }

    [Fact]
    public void AnEqualFishKillsThePlayerAndItRespawnsBitten()
    {
        Scenes.Play(1);
        Scenes.DragTo(Fish(myFishs.fishLvState.lv0, 0).position);
        var place = Fish(myFishs.fishLvState.lv1, 0).position;
        Scenes.DragTo(place);
        var player = Scenes.Player;
        Assert.Equal(1, Heard("die"));
        // The Oop effect appears where the lv1 fish was.
        Assert.Equal((place.x, place.y), (Effect("Oop").transform.position.x, Effect("Oop").transform.position.y));
        // The player respawns at the origin, keeps lv1, and the score goes back to 0.
        Assert.Equal((0f, 0f, myFishs.fishLvState.lv1), (player.transform.position.x, player.transform.position.y, player.currentLvState));
        Assert.Equal(("0", 0f), (Menu.scoreText.text, Slider));
        Engine.Frame(dt, Scenes.Drag(100, 0));
        // While the player is bitten, drags do not move it; 20 frames of 0.05 s use up its 1 s.
        Assert.Equal(0f, player.transform.position.x);
        Frames(20);
        Engine.Frame(dt, Scenes.Drag(100, 0));
        Assert.Equal(1f, player.transform.position.x);
    }

    [Fact]
    public void ReachingTheTargetOnTheNewestLevelUnlocksTheNextOnce()
    {
        Scenes.Play(1);
        var food = Scenes.Fishes(myFishs.fishLvState.lv0);
        for (int i = 0; i < 4; i++) Scenes.DragTo(food[i].transform.position);
        // After four of level 1's five catches, the next level is still locked.
        Assert.Equal(1, PlayerPrefs.GetInt("lvlCurrentUnlocked", 1));
        Scenes.DragTo(food[4].transform.position);
        // The fifth catch unlocks level 2 and sets lives to 1; the sixth changes neither.
        Assert.Equal((2, 1), (PlayerPrefs.GetInt("lvlCurrentUnlocked"), PlayerPrefs.GetInt("playerLive")));
        Scenes.DragTo(food[5].transform.position);
        Assert.Equal((2, 1), (PlayerPrefs.GetInt("lvlCurrentUnlocked"), PlayerPrefs.GetInt("playerLive")));

        Scenes.Play(1);
        foreach (var fish in Scenes.Fishes(myFishs.fishLvState.lv0).Take(5)) Scenes.DragTo(fish.transform.position);
        Assert.Equal(5, Scenes.Player.scoreHunted);
        Assert.Equal((2, 1), (PlayerPrefs.GetInt("lvlCurrentUnlocked"), PlayerPrefs.GetInt("playerLive")));
    }

    [Fact]
    public void TheHuntChasesEdibleFishCannotDieAndStops()
    {
        Scenes.Play(1);
        var player = Scenes.Player;
        Menu.huntButton.Click();
        Frames(20);
        var big = Fish(myFishs.fishLvState.lv3, 0);
        var home = big.position;
        // A lv3 fish over the hunting player does not kill it.
        big.position = player.transform.position;
        Engine.Frame(dt);
        Assert.Equal(0, Heard("die"));
        Assert.True(player.scoreHunted >= 1);
        big.position = home;
        Frames(36);
        // 57 frames after the click it still hunts; by 61, past 3 s, it has stopped and
        // hungtingTime is back to 3.
        Assert.True(MoveObject2.isHunting);
        Frames(4);
        Assert.False(MoveObject2.isHunting);
        Assert.Equal(3f, player.hungtingTime);
        Assert.True(player.scoreHunted >= 2);
        var stop = player.transform.position;
        Frames(5);
        Assert.Equal(stop.x, player.transform.position.x);
    }

    [Fact]
    public void HuntedFishSwimAlongXAndTurnBackAtTheEdges()
    {
        Scenes.Play(1);
        var fish = Fish(myFishs.fishLvState.lv0, 0);
        float x = fish.position.x;
        Engine.Frame(dt);
        Assert.Equal(x + 0.5f * dt, fish.position.x, 4);
        foreach (var edge in new[] { 7.99f, -7.99f })
        {
            // From 7.99, a frame goes to 8.015, past the edge, and the next comes back to 7.99.
            fish.position = new Vector3(edge, fish.position.y, 0);
            Frames(2);
            Assert.Equal(edge, fish.position.x, 4);
        }
    }

    [Fact]
    public void TheCameraFollowsThePlayerWithinItsBounds()
    {
        Scenes.Play(1);
        var camera = Scenes.Find("Main Camera").transform;
        Scenes.DragTo(new Vector3(7, 2.5f, 0));
        Assert.Equal((3.5f, 2f, -10f), (camera.position.x, camera.position.y, camera.position.z));
        Scenes.DragTo(new Vector3(-1, 0.5f, 0));
        Assert.Equal(-1f, camera.position.x, 4);
        Assert.Equal(0.5f, camera.position.y, 4);
    }

    [Fact]
    public void DraggingMovesTheCrossAndTurnsTheGunToIt()
    {
        Scenes.Play(1);
        var cross = Scenes.Find("Cross").transform;
        cross.position = new Vector3(3, 0, 0);
        Engine.Frame(dt, Scenes.Drag(100, 0));
        Assert.Equal(4f, cross.position.x, 4);
        var aim = Scenes.Find("Gun").transform.rotation * new Vector3(0, 1, 0);
        // The gun at (0, -4) aims at the cross at (4, 0), 45 degrees right of up.
        Assert.Equal((0.7071f, 0.7071f), ((float)System.Math.Round(aim.x, 4), (float)System.Math.Round(aim.y, 4)));
    }

    [Fact]
    public void ParticlesDriftAlongTheirY()
    {
        Scenes.Play(1);
        var particles = Scenes.Find("Particles").transform;
        float y = particles.position.y;
        Engine.Frame(dt);
        Assert.Equal(y + 0.5f * dt, particles.position.y, 4);
    }
}
