/*
 * Runs the built game scene through the engine loop and checks the round: the start, obstacle
 * spawning, a tapped demon's death, demon turning, the kill zone, souls, game over, completion,
 * pause and the scene buttons. xUnit makes a new instance for each test, so the constructor gives
 * each test a fresh scene after clearing the engine's pending destroys, ignored collisions, time
 * scale and saved values, storing a best of 3 and playing one frame. Program's Frames and State
 * play 0.02 s frames and read animator states, and Until steps until a condition holds.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Program;

// One class, so the tests run one at a time on the static engine; each starts a fresh scene.
public class GameTests
{
    GameScene s;
    GameManager game;

    public GameTests()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("best", 3);
        s = GameScene.Build();
        game = s.game;
        Frames(0.02f);
    }

    /// <summary>
    /// Gives up silently after 500 frames, which is 10 s, so the assertion after it is what reports
    /// a condition that never came true.
    /// </summary>
    static void Until(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++)
        {
            Frames(0.02f);
        }
    }

    static void Tap(Component c) => c.gameObject.SendMessage("OnMouseDown");

    [Fact]
    public void RoundStarts()
    {
        Assert.Equal("0 Best: 3", game.txtSouls.text + " " + game.txtBest.text);
        Assert.Contains(game.sptrBG.sprite, LevelManager.instance.myLevelList[0].sprBG);
        // Layer 10 is expected to ignore layers 0, 8, 9, 10 and 11, and layer 8 to ignore itself.
        Assert.All(new[] { 0, 8, 9, 10, 11 }, layer => Assert.True(Physics2D.GetIgnoreLayerCollision(10, layer)));
        Assert.True(Physics2D.GetIgnoreLayerCollision(8, 8));
    }

    [Fact]
    public void ObstaclesAreLaidEndToEndAhead()
    {
        Frames(1);
        float edge = 0;
        // Each of the first four obstacles should start before 30, sit 2 past the previous edge,
        // and only the first should be Obstacle0: a 4-wide Obstacle0 centres at 0 + 2 + 2 = 4 with
        // its edge at 6, and an 8-wide one after it centres at 6 + 2 + 4 = 12.
        foreach (Transform o in new[] { 0, 1, 2, 3 }.Select(game.transform.GetChild))
        {
            Assert.True(edge < 30);
            float width = o.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x;
            Assert.Equal(edge == 0, o.gameObject.name == "Obstacle0(Clone)");
            Assert.Equal(edge + 2 + width / 2, o.position.x, 3);
            edge = o.position.x + width / 2;
        }
        // Putting the hero 29 behind the last edge brings that edge within 30, so one frame must
        // add a fifth obstacle.
        s.hero.transform.position = new Vector3(edge - 29, 0, 0);
        Frames(0.02f);
        Assert.Equal(5, game.transform.childCount);
    }

    [Fact]
    public void TappedDemonDies()
    {
        DevilControl d = s.demons[0];
        Tap(d);
        Vector3 target = d.transform.position;
        // After 0.1 s the hero has only taken off; the demon's position here is kept to show that
        // it no longer moves.
        Frames(0.1f);
        Vector3 stopped = d.transform.position;
        Assert.True(State(s.hero.myAni) == "takeOff" && d.aim.activeSelf);
        Until(() => State(d.myAni) == "die");
        Assert.True(s.hero.transform.position == target && !d.aim.activeSelf);
        Until(() => !d.body.activeSelf);
        Assert.True(d.transform.position == stopped && d.breakParent.activeSelf && d.particleBlood.activeSelf);
        Assert.True(!SoundEffect.instance.Monster.enabled && s.sounds.oneShots.Contains(s.sound.clipDemonExplode));
        Assert.All(d.breakObj, p => Assert.True(p.GetComponent<Rigidbody2D>() is { gravityScale: 0.2f, totalForce.x: not 0 }));
        // Souls wait about 1 s: 0.9 s after the break only the explosion sound has played and the
        // souls are hidden, and 0.2 s later they show and have been pushed; the demon is still
        // there 3.8 s after that and gone 0.2 s later.
        Frames(0.9f);
        Assert.Single(s.sounds.oneShots);
        Assert.False(d.soulParent.activeSelf);
        Frames(0.2f);
        Assert.True(d.soulParent.activeSelf && d.souls[1].GetComponent<Rigidbody2D>().totalForce.x != 0);
        Frames(3.8f);
        Assert.False(d == null);
        Frames(0.2f);
        Assert.True(d == null);
    }

    [Fact]
    public void DemonTappedWhileHeroBusyKeepsWalking()
    {
        DevilControl d = s.demons[1];
        Tap(s.demons[0]);
        Tap(d);
        Frames(3);
        // Demon2 starts at 14 and moves 1 unit per second, so it should be near 11 after 3 s: the
        // tap made while the hero was busy did not stop it.
        Assert.Equal(11, d.transform.position.x, 1);
        Assert.True(State(d.myAni) == "walk" && !d.aim.activeSelf);
    }

    void Walks(string message, Collider2D other, int direction)
    {
        Transform t = s.demons[0].transform;
        t.gameObject.SendMessage(message, other);
        float x = t.position.x;
        Frames(0.5f);
        Assert.Equal(direction, Math.Sign(t.position.x - x));
        // A demon walking in one direction is expected to have a localScale.x of the opposite
        // sign.
        Assert.Equal(-direction, Math.Sign(t.localScale.x));
    }

    [Fact]
    public void DemonTurnsAtStop()
    {
        // Touching the enemy turns the demon left, entering a stop reverses it each time, and
        // leaving a stop keeps its direction.
        Walks("OnTriggerEnter2D", s.enemy.GetComponent<Collider2D>(), -1);
        Walks("OnTriggerEnter2D", s.stop, 1);
        Walks("OnTriggerExit2D", s.stop, 1);
        Walks("OnTriggerEnter2D", s.stop, -1);
    }

    [Fact]
    public void TappedEnemySendsHero()
    {
        Tap(s.enemy);
        Until(() => State(s.hero.myAni) == "fight");
        Assert.Equal(s.enemy.transform.position, s.hero.transform.position);
    }

    [Fact]
    public void KillZoneDestroysWhatEnters()
    {
        Transform obstacle = game.transform.GetChild(0);
        s.killZone.gameObject.SendMessage("OnTriggerEnter2D", obstacle.GetComponent<Collider2D>());
        Assert.True(obstacle == null);
    }

    [Fact]
    public void AddSoulsCounts()
    {
        game.addSouls();
        game.addSouls();
        Assert.True(game.txtSouls.text == "2" && State(game.aniCoinFlash) == "flash");
        Assert.Equal(new[] { s.sound.clipNewRecord, s.sound.clipNewRecord }, s.sounds.oneShots);
    }

    [Theory]
    [InlineData(5)]
    [InlineData(3)]
    public void GameOverOnceAfterDelay(int score)
    {
        // A score of 5 beats the stored best of 3 and opens the name panel; 3 only ties it, so the
        // saved best stays 3 and the panel stays shut.
        game.score = score;
        game.isGameover = true;
        // Nothing shows in the first 0.9 s; by 2.1 s the game over sound has played exactly once
        // and one interstitial has been shown.
        Frames(0.9f);
        Assert.False(game.gameoverPanel.activeSelf);
        Frames(1.2f);
        Assert.True(!s.music.isPlaying && !game.uiPanel.activeSelf && game.gameoverPanel.activeSelf);
        Assert.Equal(s.sound.clipGameover, Assert.Single(s.sounds.oneShots));
        Assert.Equal(score + " 3", game.txtScore_gameover.text + " " + game.txtBest_gameover.text);
        Assert.Equal(Math.Max(score, 3), PlayerPrefs.GetInt("best"));
        Assert.Equal(score > 3, Submit_Leaderboard.instance.Panel_Input.activeSelf);
        Assert.Equal(1, s.ads.interstitialsShown);
    }

    [Fact]
    public void GameComplete()
    {
        Tap(s.demons[0]);
        // Completing the level while the hero is in flight must leave him idle with V at 0.
        Frames(0.2f);
        game.gameComplete();
        Assert.True(!s.music.isPlaying && !game.uiPanel.activeSelf && game.isGameComplete);
        Assert.Equal(s.sound.clipVictory, Assert.Single(s.sounds.oneShots));
        Assert.True(State(s.hero.myAni) == "idle" && s.hero.myAni.GetFloat("V") == 0);
    }

    [Fact]
    public void PauseAndResume()
    {
        Vector3 at = s.demons[0].transform.position;
        game.pauseGame();
        // At timeScale 0 every frame has zero deltaTime, so the demon must not move.
        Frames(1);
        Assert.True(Time.timeScale == 0 && !game.uiPanel.activeSelf && game.pausePanel.activeSelf);
        Assert.Equal(at, s.demons[0].transform.position);
        game.resumeGame();
        Frames(1);
        Assert.True(Time.timeScale == 1 && game.uiPanel.activeSelf && !game.pausePanel.activeSelf);
        Assert.NotEqual(at, s.demons[0].transform.position);
    }

    [Fact]
    public void ButtonsLoadScenesAndRate()
    {
        // Each reset or load unloads the current scene, so a fresh one is built before the next
        // call; the old s.sounds can still be read after unloading.
        game.resetGame();
        Assert.True(game == null);
        s = GameScene.Build();
        s.buttons.resetScene();
        Assert.True(s.buttons == null && s.sounds.oneShots[0] == s.sound.clipTouch);
        s = GameScene.Build();
        Frames(0.02f);
        s.buttons.nextLevel();
        Assert.True(PlayerPrefs.GetInt("currentlevel") == 2 && s.game == null);
        Time.timeScale = 0;
        s.buttons.LoadTheScene("Menu");
        Assert.True(Time.timeScale == 1 && SceneManager.GetActiveScene().name == "Menu");
        s.buttons.Rate();
        Assert.Equal(new Constants().RateUrl, Application.openedURL);
    }
}
