/*
 * Drives the player through scene 0 frame by frame and checks movement, jumps, the spin attack,
 * hits, gems, combo, HP, death, camera and sound against static game state and UI text. Play.Start
 * switches off every active Enermy-tagged object, so each test spawns only the enemies it needs
 * from the SwimmingPool_ pools. The helpers look objects up by name on each call, so they reach
 * the new objects after a scene reload. Take finds a pool's output by comparing the active set
 * before and after GetOne.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>What the tests share: scene 0 started with the level's enemies put away, pools, frames.</summary>
static class Play
{
    /// <summary>
    /// Found by name on every use, so after the death test reloads the scene this returns the new
    /// player, not the destroyed one.
    /// </summary>
    public static GameObject Player => GameObject.Find("Player");
    public static Player_Control Control => Player.GetComponent<Player_Control>();
    public static Vector3 At => Player.transform.position;
    /// <summary>
    /// Reads the static Player_Control.RIGID rather than a component found on the player object.
    /// </summary>
    public static Vector2 V => Player_Control.RIGID.velocity;
    public static string State(GameObject go) => go.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).name;
    public static string State(string name) => State(GameObject.Find(name));
    public static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    /// <summary>
    /// Counts active-in-hierarchy objects with that exact name, so a clone inside an inactive
    /// parent is not counted.
    /// </summary>
    public static int Active(string name) => Engine.SceneObjects.Count(g => g.name == name && g.activeInHierarchy);

    /// <summary>Runs frames until done, at most that many.</summary>
    public static void Until(System.Func<bool> done, int most = 30)
    {
        // done is checked before each frame, so no frame runs if it already holds. The loop stops
        // after most frames whether or not done came true, which is why callers assert afterwards.
        for (int i = 0; i < most && !done(); i++) Game.Run(1);
    }

    public static GameObject Start()
    {
        var player = Game.Start();
        // ToList copies the matches first, so the loop switches them off without iterating the
        // live query it is changing.
        foreach (var e in Engine.SceneObjects.Where(g => g.tag == "Enermy" && g.activeSelf).ToList()) e.SetActive(false);
        return player;
    }

    public static HashSet<GameObject> Actives() => Engine.SceneObjects.Where(g => g.activeSelf).ToHashSet();

    /// <summary>The top objects active now that were not before.</summary>
    public static List<GameObject> Since(HashSet<GameObject> before)
        => Engine.SceneObjects.Where(g => g.activeSelf && g.transform.parent == null && !before.Contains(g)).ToList();

    /// <summary>What the pool SwimmingPool_NAME gives out at that point.</summary>
    public static GameObject Take(string pool, Vector3 at, Vector3? scale = null)
    {
        // The copy is found by difference: top-level objects active now that were not active
        // before GetOne.
        var before = Actives();
        // scale defaults to Vector3.one.
        GameObject.Find("SwimmingPool_" + pool).GetComponent<ObjectPool>().GetOne(at, Quaternion.identity, scale ?? Vector3.one);
        // First takes the earliest new object in Engine.SceneObjects order.
        return Since(before).First();
    }

    public static GameObject Enermy(string kind, Vector3 at) => Take("Enermy_" + kind, at);
    /// <summary>
    /// Spawned on the player's own position, so the damage and death tests use it to cost 1 HP
    /// within a couple of frames.
    /// </summary>
    public static GameObject Ball() => Take("DmgBall", At, new Vector3(0.2f, 0.2f, 1)); // z 1: it stays

    /// <summary>Off the ground, then Jump again: a spin.</summary>
    public static void Spin()
    {
        Game.Press("Jump", 1);
        // Five frames after the first press the player is airborne, so the second press starts the
        // spin rather than a ground jump.
        Game.Run(5);
        Game.Press("Jump", 1);
    }
}

public class PlayerTests
{
    [Fact]
    public void Start_the_title_holds_the_player_until_Jump_then_the_camera_follows()
    {
        // Only the scene is built, without Play.Start, so the title screen is still holding the
        // player.
        Game.Load(Scene0.Build);
        var camera = GameObject.Find("Main_Camera");
        Game.Press("Right", 20);
        Assert.Equal(Vector3.zero, Play.At); // no physics, no move
        Assert.False(camera.GetComponent<Camera_Follow>().enabled);
        // One Jump press leaves the title, and the Canvas animator moves to its Play state.
        Game.Press("Jump", 1);
        Assert.Equal("Play", Play.State("Canvas"));
        Game.Run(40);
        Game.Press("Right", 10);
        Assert.True(Play.At.x > 0.5f);
        // The camera keeps z -10 while following the player.
        Assert.Equal(-10f, camera.transform.position.z, 1);
    }

    [Fact]
    public void Move_speeds_up_to_the_cap_slows_when_let_go_faces_its_way()
    {
        Play.Start();
        Game.Press("Right", 2);
        // Two frames give 3, so each frame adds 1.5: 30% of 5, the cap checked next.
        Assert.Equal(3f, Play.V.x, 3); // 30% of Speed_Max_X a frame
        Game.Press("Right", 6);
        // Eight frames would add 8 × 1.5 = 12 without the cap, but velocity holds at 5. A scale x
        // of 1 means facing right.
        Assert.Equal((5f, 1f), (Play.V.x, Play.Player.transform.localScale.x));
        Game.Run(10);
        // With no input for 10 frames, speed falls to between 0 and 0.2 without going negative.
        Assert.InRange(Play.V.x, 0f, 0.2f);
        Game.Press("Left", 3);
        Assert.True(Play.V.x < -2);
        // Turning left flips scale x to -1.
        Assert.Equal(-1f, Play.Player.transform.localScale.x);
    }

    [Fact]
    public void Jump_higher_while_held_fall_speed_capped_landing_on_the_ground_checkers()
    {
        Play.Start();
        // Returns the highest y over 61 frames after the press, and also requires the player to be
        // off the ground one frame after the press and back on it by the end.
        float Peak(int held)
        {
            float top = Play.At.y;
            Game.Press("Jump", held);
            Game.Run(1);
            Assert.False(Play.Control.IS_LAND);
            for (int i = 0; i < 60; i++) { Game.Run(1); top = System.Math.Max(top, Play.At.y); }
            Assert.True(Play.Control.IS_LAND);
            return top;
        }
        float tap = Peak(1);
        Assert.InRange(tap, 1f, 2f);
        // Holding Jump for 10 frames must more than double the height of a single-frame tap.
        Assert.True(Peak(10) > 2 * tap);
        Play.Player.transform.position = new Vector3(0, 12, 0); // a long fall
        float fastest = 0;
        // fastest keeps the most negative vertical speed, so the assertion needs the fall to reach
        // exactly -10 and go no faster.
        for (int i = 0; i < 100; i++) { Game.Run(1); fastest = System.Math.Min(fastest, Play.V.y); }
        Assert.Equal((-10f, -0.05f, true), (fastest, (float)System.Math.Round(Play.At.y, 2), Play.Control.IS_LAND)); // landed on Start_Ground
    }

    [Fact]
    public void Spin_attack_uses_a_charge_attacks_until_the_state_ends_landing_refills()
    {
        Play.Start();
        Play.Spin();
        Assert.Equal("Rotating", Play.State(Play.Player));
        Assert.True(Player_Control.Attacking && Player_Muteki.Attack_ING && GameObject.Find("Rotating_Hitbox"));
        // One spin takes a charge: 4 becomes 3, and the bar fills 3 / 4 = 0.75.
        Assert.Equal("3", Play.Text("AttackTime_Text"));
        Assert.Equal(0.75f, GameObject.Find("AttackTime_Image").GetComponent<Image>().fillAmount);
        Game.Run(20);
        // Twenty frames later the Rotating state is over, and both attack flags and the hitbox are
        // gone.
        Assert.False(Player_Control.Attacking || Player_Muteki.Attack_ING || GameObject.Find("Rotating_Hitbox"));
        Game.Run(60);
        // Landing refills the used charge, so the text reads 4 again.
        Assert.Equal(("4", true), (Play.Text("AttackTime_Text"), Play.Control.IS_LAND));
    }

    [Fact]
    public void Hit_and_kill_slash_damage_freeze_bounce_refill_then_explosions_corpse_gems_combo()
    {
        Play.Start();
        Play.Spin();
        // Placed 0.9 to the right of the spinning player, inside the spin's reach.
        var enermy = Play.Enermy("Simple", Play.At + new Vector3(0.9f, 0, 0));
        var simple = enermy.GetComponent<Enermy_Simple>();
        (simple.HP, simple.Drop_Gem) = (2, 13); // 13: one big gem, one small, the odd one lost
        // Waits at most 10 frames for the first hit.
        Play.Until(() => simple.HP < 2, 10);
        Assert.Equal(1f, simple.HP);
        Assert.Equal(1, Play.Active("EffectSlash(Clone)"));
        Assert.True(Play.Control.Count && Play.Player.GetComponent<Animator>().speed == 0); // hit freeze
        // The hit already gave back the charge the spin used.
        Assert.Equal("4", Play.Text("AttackTime_Text"));
        Game.Run(6);
        Assert.False(Play.Control.Count);
        // Six frames on, the freeze has ended and the player is rising faster than 5.
        Assert.True(Play.V.y > 5); // the bounce
        // The enemy, now at 1 HP, is put back beside the bouncing player so the next spin kills
        // it.
        enermy.transform.position = Play.At + new Vector3(0.9f, 0, 0);
        // Snapshot taken before the kill, so only the objects the kill brings out are compared.
        var before = Play.Actives();
        Game.Press("Jump", 1);
        Play.Until(() => !enermy.activeSelf); // back in its pool
        Assert.Equal(1f, Player_ComboSystem.Combo_Count);
        Game.Run(1);
        // The player's trail shadows are left out, so only the kill's own output is listed.
        var made = Play.Since(before).Where(g => g.name != "PlayerShadow(Clone)").ToList();
        // Names are sorted so the order of spawning does not matter: two explosions, a corpse, a
        // slash and two gems.
        Assert.Equal("BlueExplo1 BlueExplo2 Cropse EffectSlash Gem Gem", string.Join(" ", made.Select(g => g.name.Replace("(Clone)", "")).OrderBy(n => n)));
        Assert.Equal("Corpse_12", made.Single(g => g.name == "Cropse(Clone)").GetComponent<SpriteRenderer>().sprite.name);
        // Abs ignores a flipped scale: the small gem has scale 1 and the big gem 2.
        Assert.Equal(new[] { 1f, 2f }, made.Where(g => g.name == "Gem(Clone)").Select(g => System.Math.Abs(g.transform.localScale.x)).OrderBy(x => x));
        Game.Run(20);
        // After 20 more frames, only gems and the corpse may still be active.
        Assert.DoesNotContain(made, g => g.activeSelf && !g.name.StartsWith("Gem") && !g.name.StartsWith("Cropse")); // effects back in their pools
    }

    [Fact]
    public void Take_damage_from_a_side_or_a_ball_1_HP_knockback_no_control_then_flashing()
    {
        Play.Start();
        // Placed 0.8 to the right, beside the player on the ground, so contact hits from the side.
        var enermy = Play.Enermy("Simple", Play.At + new Vector3(0.8f, 0, 0));
        Play.Until(() => Player_Status.Player_HP < 4);
        // Switched off right after the first hit so it cannot hit again.
        enermy.SetActive(false);
        Assert.Equal(("3/4", "HurtLight"), (Play.Text("HP_Text"), Play.State("ScreenLight")));
        // Knocked left, away from an enemy on the right, with control taken away.
        Assert.True(Play.V.x < -5 && !Player_Control.ABLE); // knocked away from the enermy
        Game.Run(1);
        Assert.Equal(("Hurt", "Hurt"), (Play.State(Play.Player), Play.Player.GetComponent<Player_Sound>().AS.clip.name));
        Game.Press("Right", 10);
        // Ten frames of Right still leave the speed at or below zero.
        Assert.True(Play.V.x <= 0); // no control while hurt
        Game.Run(15);
        // Fifteen frames later control is back, and the invincible flashing is running.
        Assert.True(Player_Control.ABLE && Player_Muteki.Muteki_ING);
        Play.Player.transform.position = Vector3.zero; // back on Start_Ground
        var sprite = Play.Player.GetComponent<SpriteRenderer>();
        bool flashed = false;
        // flashed latches true on any frame the sprite is hidden. The wait ends once a flash has
        // been seen and invincibility is over, at most 150 frames.
        Play.Until(() => (flashed |= !sprite.enabled) && !Player_Muteki.Muteki_ING, 150);
        Assert.True(flashed && sprite.enabled && !Player_Muteki.Muteki_ING);
        Play.Ball();
        // With invincibility over, a ball costs another point: 3 becomes 2.
        Game.Run(2);
        Assert.Equal("2/4", Play.Text("HP_Text"));
    }

    [Fact]
    public void Gems_bounce_fly_to_the_player_after_the_delay_count_by_combo_tier()
    {
        Play.Start();
        // The gem comes out at the player's own position.
        var gem = Play.Take("Gem", Play.At);
        var body = gem.GetComponent<Rigidbody2D>();
        Game.Run(1);
        body.velocity = new Vector2(body.velocity.x, -2); // straight onto Start_Ground
        bool bounced = false, flew = false;
        // bounced records any frame where the vertical speed turns from negative to positive.
        for (int i = 0; i < 20; i++) { float before = body.velocity.y; Game.Run(1); bounced |= before < 0 && body.velocity.y > 0; }
        Assert.True(bounced);
        // Near the player but not yet collected: pickup waits for the delay.
        Assert.Equal(0, Player_Status.Gem_Have); // close, but too early
        Player_Control.RIGID.simulated = false; // held where the test puts it
        // The offset points toward x 0: to the left of a gem at positive x, to the right
        // otherwise.
        Play.Player.transform.position = gem.transform.position + new Vector3(gem.transform.position.x > 0 ? -1.5f : 1.5f, 0, 0);
        // Needs the gem to have moved faster than 9.9 at some point and then be gone, within 20
        // frames.
        Play.Until(() => (flew |= body.velocity.magnitude > 9.9f) && !gem.activeSelf, 20);
        // One scale-1 gem at combo 0 adds 2.
        Assert.Equal("0002", Play.Text("GemKoRe"));
        Player_ComboSystem.Combo_Count = 5;
        gem = Play.Take("Gem", Play.At, new Vector3(2, 2, 2));
        // Twenty-six frames pass the pickup delay before the player is moved onto the gem.
        Game.Run(26);
        Play.Player.transform.position = gem.transform.position;
        Game.Run(1);
        // Score matches the count: 2 from the first gem plus 15 from this one.
        Assert.Equal(("0017", 17), (Play.Text("GemKoRe"), Player_Status.Score)); // 15 for a big gem at combo 4 to 7
    }

    [Fact]
    public void Combo_kills_fill_it_landing_drains_it_tier_over_the_player_shadows_trail()
    {
        Play.Start();
        void Kill(int n)
        {
            // n enemies stacked at x -3 from y 5 upward, one unit apart.
            var kills = Enumerable.Range(0, n).Select(i => Play.Enermy("Simple", new Vector3(-3, 5 + i, 0))).ToList();
            Game.Run(1);
            // One damage each kills them, as the combo count that follows shows.
            foreach (var e in kills) e.SendMessage("Make_Damage", 1);
            Game.Run(1);
        }
        var text = GameObject.Find("Bullet_Text").GetComponent<TextMesh>();
        // Jump held for 10 frames keeps the player airborne while the kills happen.
        Game.Press("Jump", 10);
        Kill(4);
        Assert.Equal((4f, "1.5x"), (Player_ComboSystem.Combo_Count, text.text)); // no drain in the air
        // Four kills give combo 4, the 1.5x tier, and a half-filled bar.
        Assert.Equal(0.5f, GameObject.Find("Combo_Image").GetComponent<Image>().fillAmount);
        // The multiplier text sits at (0.1, 0.9) from the player.
        Assert.Equal(Play.At + new Vector3(0.1f, 0.9f, 0), text.transform.position);
        Kill(5);
        // Nine kills in all reach the 2.0x tier.
        Assert.Equal("2.0x", text.text);
        Game.Run(10);
        var shadows = Engine.SceneObjects.Where(g => g.name == "PlayerShadow(Clone)" && g.activeSelf).Select(g => g.GetComponent<SpriteRenderer>().color.a).ToList();
        // With the combo this high, at least two shadows are alive, and one has faded below 0.6
        // alpha.
        Assert.True(shadows.Count >= 2 && shadows.Min() < 0.6f); // fading slowly at a high combo
        Game.Run(80);
        // After landing, the combo drains from 9 to between 6 and 7.9, and the text drops back to
        // 1.5x.
        Assert.True(Play.Control.IS_LAND && Player_ComboSystem.Combo_Count is > 6 and < 7.9f && text.text == "1.5x");
        Player_Control.MaKaSeTe = true; // a story zone
        // With MaKaSeTe set, ten frames must leave the combo exactly where it was.
        float held = Player_ComboSystem.Combo_Count;
        Game.Run(10);
        Assert.Equal(held, Player_ComboSystem.Combo_Count);
    }

    [Fact]
    public void HP_bonus_healing_past_max_fills_the_bar_the_fourth_time_raises_max_HP()
    {
        Play.Start();
        var bar = GameObject.Find("HPBonus_Image").GetComponent<Image>();
        // The bar starts empty at full HP.
        Assert.Equal(0f, bar.fillAmount); // no bonus yet
        for (int i = 1; i <= 3; i++)
        {
            Play.Player.SendMessage("HP_Change", 1);
            // Each heal at full HP fills another quarter of the bar and leaves HP at 4/4.
            Assert.Equal((0.25f * i, "4/4"), (bar.fillAmount, Play.Text("HP_Text")));
        }
        Play.Player.SendMessage("HP_Change", 1);
        // The fourth heal empties the bar, raises max HP to 5 with HP to match, and plays the HP
        // light.
        Assert.Equal((0f, "5/5", "UILight_HP"), (bar.fillAmount, Play.Text("HP_Text"), Play.State("HP_Light")));
    }

    [Fact]
    public void Death_at_0_HP_the_end_light_plays_and_scene_0_loads_again_reset()
    {
        var player = Play.Start();
        (Player_Status.Player_HP, Player_Status.Gem_Have, Player_ComboSystem.Combo_Count) = (1, 50, 5);
        // At 1 HP, one ball is enough to kill; the gems and combo are set so the reset can be
        // seen.
        Play.Ball();
        Game.Run(2);
        Assert.Equal(("0/4", "Light_End"), (Play.Text("HP_Text"), Play.State("ScreenLight")));
        Game.Run(45);
        // About 47 frames after the hit the old player still exists.
        Assert.True(player);
        Game.Run(10);
        // A destroyed object compares false, so the old reference now fails.
        Assert.False(player); // the old scene is gone, a new one built
        Game.Run(1);
        Assert.Equal(Vector3.zero, Play.At);
        Assert.False(Player_Control.RIGID.simulated); // the title again
        // The new scene starts at full HP with no gems and no combo.
        Assert.Equal(("4/4", "0000", 0f), (Play.Text("HP_Text"), Play.Text("GemKoRe"), Player_ComboSystem.Combo_Count));
    }

    [Fact]
    public void Camera_follows_the_player_within_its_limits_and_shakes_on_a_hit()
    {
        Play.Start();
        var camera = GameObject.Find("Main_Camera").transform;
        // Allows 0.05 of error at z -10, and the message prints the camera and player positions.
        void Sees(float x, float y) => Assert.True((camera.position - new Vector3(x, y, -10)).magnitude < 0.05f, camera.position + " " + Play.At);
        Game.Press("Right", 80); // off the start ground, down the shaft against its right wall
        Assert.True(Play.At.x > 2.8f && Play.At.y < -10);
        Assert.True(Mathf.Abs(camera.position.x) < 0.05f && Mathf.Abs(camera.position.y - Play.At.y) < 2); // x on Limit_CameraX, y with the player
        Play.Until(() => Play.Control.IS_LAND, 200);
        Game.Run(60);
        // Once the player has landed and 60 frames have passed, the camera rests at x 0, 1.5 below
        // the player.
        Sees(0, Play.At.y - 1.5f);
        // Position saved before the hit so the shake can be measured against it.
        var still = camera.position;
        Play.Ball();
        Play.Until(() => Player_Status.Player_HP < 4);
        Assert.Equal(0.3f, (camera.position - still).magnitude, 2); // Shock_Times

        LevelTests.ToTheFirstTurn();
        camera = GameObject.Find("Main_Camera").transform;
        Player_Control.RIGID.simulated = true;
        Game.Press("Right", 100); // along the corridor's floor
        Game.Run(60);
        Assert.True(Play.Control.IS_LAND && Play.At.x > 9);
        Sees(Play.At.x + 1.3f, Camera_Follow.Limit_CameraY - 0.8f); // x 1.3 ahead, y within 0.8 of Limit_CameraY
    }

    [Fact]
    public void The_cloak_follows_sounds_play_on_animation_events_contact_normals_print()
    {
        Play.Start();
        var cloak = GameObject.Find("Cloak").transform;
        var sound = Play.Player.GetComponent<Player_Sound>().AS;
        Game.Press("Right", 10);
        Assert.Equal(GameObject.Find("Cloak_Point").transform.position, cloak.position);
        Assert.False(sound.isPlaying);
        Game.Press("Jump", 1);
        Game.Run(2);
        Assert.Equal(("Jump", true), (sound.clip.name, sound.isPlaying));
        Game.Run(5);
        Game.Press("Jump", 1);
        Game.Run(1);
        Assert.Equal(("Slash", true), (sound.clip.name, sound.isPlaying));
        Assert.Equal(GameObject.Find("Cloak_Point").transform.position, cloak.position);
        // Splitting gives one piece more than the number of times an upward normal was printed so
        // far.
        int printed = Game.Log.ToString().Split("(0.0, 1.0)").Length;
        Play.Until(() => Play.Control.IS_LAND, 100);
        // Exactly one more upward normal is printed, from the landing.
        Assert.Equal(printed + 1, Game.Log.ToString().Split("(0.0, 1.0)").Length); // the landing's normal
    }
}
