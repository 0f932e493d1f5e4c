/*
 * Checks, each in a freshly started scene 0, that a killed RotatingMyself enemy is not handed out
 * by another pool, that reloading the scene clears purchases, that gem text pads to four digits,
 * and that a gem bounces higher after a faster landing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Rules under the pools, the restart and the gems, each seen in the running game.</summary>
public class RuleTests
{
    /// <summary>
    /// Finds a scene pool by the part of its name after SwimmingPool_.
    /// </summary>
    static ObjectPool Pool(string name) => GameObject.Find("SwimmingPool_" + name).GetComponent<ObjectPool>();

    [Fact]
    public void A_killed_RotatingMyself_goes_back_to_its_own_pool()
    {
        Game.Start();
        // Spawned far below the player at y -40.
        Pool("Enermy_RotatingMyself").GetOne(new Vector3(0, -40), Quaternion.identity, Vector3.one);
        Game.Run(2);
        var enermy = Object.FindObjectOfType<Enermy_RotatingMyself>();
        // Damage of 898 kills it in one message.
        enermy.SendMessage("Make_Damage", 898);
        Assert.False(enermy.gameObject.activeSelf);
        // Four copies are drawn from the AttackBoom pool. The killed enemy staying inactive shows
        // it was not queued there.
        for (int i = 0; i < 4; i++) Pool("Enermy_AttackBoom").GetOne(new Vector3(0, -40), Quaternion.identity, Vector3.one);
        Assert.False(enermy.gameObject.activeSelf);
    }

    [Fact]
    public void A_restart_clears_all_eight_bought_items()
    {
        Game.Start();
        for (int i = 0; i < 8; i++) Level_Manager.Selled_Item[i] = true;
        Event_System.Selled_HowMuch = 8;
        SceneManager.LoadScene(0);
        // Reloading scene 0 resets all eight purchase flags.
        Assert.All(Level_Manager.Selled_Item, sold => Assert.False(sold));
        Assert.Equal(0, Event_System.Selled_HowMuch); // shops draw items again
    }

    [Fact]
    public void Gem_counts_pad_to_four_digits()
    {
        Game.Start();
        var ui = Object.FindObjectOfType<UI_Manager>();
        // The cases sit on either side of each extra digit: 7, 10, 99, 100 and 1000.
        foreach (var (gems, text) in new[] { (7, "0007"), (10, "0010"), (99, "0099"), (100, "0100"), (1000, "1000") })
        {
            Player_Status.Gem_Have = gems;
            // The text changes only when GemKoRe_Refresh runs after Gem_Have is set.
            ui.GemKoRe_Refresh();
            Assert.Equal(text, ui.GemKoRe.text);
        }
    }

    [Fact]
    public void A_gem_landing_faster_bounces_higher()
    {
        var player = Game.Start();
        Player_Control.RIGID.simulated = false;
        // The player is held at y 100, out of reach of the gems.
        player.transform.position = new Vector3(0, 100);
        float Bounce(float landing)
        {
            Pool("Gem").GetOne(new Vector3(0, 3), Quaternion.identity, Vector3.one);
            Game.Run(2);
            var gem = GameObject.Find("Gem(Clone)").GetComponent<Rigidbody2D>();
            gem.transform.position = Vector3.zero;
            gem.velocity = new Vector2(0, landing);
            // Runs until the vertical speed is no longer negative, at most 10 frames.
            for (int i = 0; i < 10 && gem.velocity.y < 0; i++) Game.Run(1);
            float bounce = gem.velocity.y;
            // PUT hands the gem back inactive, so GameObject.Find in the next call sees only the
            // new one.
            gem.gameObject.SendMessage("PUT");
            return bounce;
        }
        float fast = Bounce(-10), slow = Bounce(-5);
        Assert.True(fast > slow, $"landing at -10 bounced at {fast}, at -5 at {slow}");
    }
}
