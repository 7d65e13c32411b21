// Plays one short round of the game scene on the engine stand-in, printing what each step left on
// the objects.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Runs round(seconds / 0.02) frames of 0.02 s, so 0.5 gives 25 frames and 0.02 gives one; the
    /// rounding keeps float error, as in 0.1f / 0.02f, from adding or losing a frame.
    /// </summary>
    public static void Frames(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
        {
            Engine.Frame(0.02f);
        }
    }

    /// <summary>
    /// Names the animator's current state by testing each listed name with IsName; a state not in
    /// the list gives null.
    /// </summary>
    public static string State(Animator a) =>
        new[] { "idle", "takeOff", "fight", "circle", "walk", "die", "flash" }.FirstOrDefault(a.GetCurrentAnimatorStateInfo(0).IsName);

    public static void Main()
    {
        PlayerPrefs.SetInt("best", 1);  // saved by an earlier round
        GameScene s = GameScene.Build();
        GameManager game = s.game;
        // Half a second lets Start run and fills the obstacle list before it is printed.
        Frames(0.5f);
        Console.WriteLine($"Start: souls {game.txtSouls.text}, {game.txtBest.text}, {game.sptrBG.sprite.name}, obstacles:");
        for (int i = 0; i < game.transform.childCount; i++)
        {
            Transform o = game.transform.GetChild(i);
            Console.WriteLine($"  {o.gameObject.name} at {o.position}, width {o.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x}");
        }

        DevilControl d = s.demons[0];
        Console.WriteLine($"Tap {d.gameObject.name} at {d.transform.position}");
        d.gameObject.SendMessage("OnMouseDown");
        // Steps one frame at a time until the demon is destroyed, which makes d compare equal to
        // null, and prints a line only when the state string changes.
        for (string last = "", now; d != null; last = now)
        {
            Frames(0.02f);
            now = $"hero {State(s.hero.myAni)}, V {s.hero.myAni.GetFloat("V")}; demon {State(d.myAni)}, aim {d.aim.activeSelf}, body {d.body.activeSelf}, pieces {d.breakParent.activeSelf}, blood {d.particleBlood.activeSelf}, souls {d.soulParent.activeSelf}";
            if (now != last)
            {
                Console.WriteLine($"  hero at {s.hero.transform.position}, demon at {d.transform.position}: {now}");
            }
        }
        // The destroyed demon's fields can still be read, because d is still a live C# reference.
        Rigidbody2D piece = d.breakObj[0].GetComponent<Rigidbody2D>();
        Console.WriteLine($"  demon gone; piece gravity {piece.gravityScale}, force {piece.totalForce}; monster sound {SoundEffect.instance.Monster.enabled}, sound {s.sounds.oneShots.Last().name}");

        game.addSouls();
        game.addSouls();
        Console.WriteLine($"Two souls: {game.txtSouls.text}, coin {State(game.aniCoinFlash)}, sound {s.sounds.oneShots.Last().name}");

        // Game over shows its panel only after a delay; the tests find it still hidden at 0.9 s
        // and shown by 2.1 s.
        game.isGameover = true;
        Frames(1.2f);
        Console.WriteLine($"Game over: panel {game.gameoverPanel.activeSelf}, ui {game.uiPanel.activeSelf}, score {game.txtScore_gameover.text}, best {game.txtBest_gameover.text}, saved best {PlayerPrefs.GetInt("best")}, leaderboard panel {Submit_Leaderboard.instance.Panel_Input.activeSelf}, music {s.music.isPlaying}, sound {s.sounds.oneShots.Last().name}, ads {s.ads.interstitialsShown}");
    }
}
