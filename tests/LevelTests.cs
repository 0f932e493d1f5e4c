using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The level: the endless shaft, the turns (with the chase platform's hit) and the level
/// props, each through scene 0.</summary>
public class LevelTests
{
    /// <summary>Moves the player, held out of physics, by (dx, dy) a frame for that many frames.</summary>
    internal static void Move(GameObject player, float dx, float dy, int frames)
    {
        Player_Control.RIGID.simulated = false;
        for (int i = 0; i < frames; i++) { player.transform.position += new Vector3(dx, dy); Game.Run(1); }
    }

    internal static bool In(GameObject go, string state) => go.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);

    static GameObject[] Active<T>() => Engine.SceneObjects.Where(g => g.activeInHierarchy && g.GetComponent<T>() != null).ToArray();

    /// <summary>Scene 0 started and the player moved down the first stage's shaft to the turn's floor.</summary>
    internal static GameObject ToTheFirstTurn()
    {
        var player = Game.Start();
        Move(player, 0, -0.25f, 430);
        return player;
    }

    [Fact]
    public void The_shaft_is_built_ahead_and_goes_back_to_its_pools_behind()
    {
        var player = Game.Start();
        GameObject.Find("Level_Manager").GetComponent<Level_Manager>().Level_HowMuch = 100; // one long stage, no turn
        var first = GameObject.Find("Backgorund");
        Move(player, 0, -0.25f, 400);
        float y = player.transform.position.y;
        foreach (var (kind, far) in new[] { (Active<Spawn_Wall>(), 20), (Active<Spawn_Platform>(), 40), (Active<Spawn_Ruins>(), 20), (Active<Spawn_Enermy>(), 20), (Active<Level_SunLight>(), 20) })
        {
            Assert.Contains(kind, g => g.transform.position.y < y - 10);
            Assert.DoesNotContain(kind, g => g.transform.position.y - y > 2 * far + 0.5f); // back to the pool past 2 × Far
        }
        Assert.True(first.activeSelf && first.transform.position.y < -40); // back to its pool, and out again below
        Assert.All(Active<Spawn_Wall>(), s => Assert.True(s.GetComponent<Spawn_Wall>().BG.activeSelf));
        Assert.Contains(Active<Spawn_Platform>(), p => p.transform.position.y < y && p.GetComponent<Spawn_Platform>().Platform.activeSelf);
        Assert.Contains(Engine.SceneObjects, e => e.activeInHierarchy && e.tag == "Enermy" && e.transform.position.y < y - 5);
        Assert.DoesNotContain("Level_SunLight.Draw", Game.Log.ToString()); // a beam's first Draw, before its Start, works
    }

    [Fact]
    public void A_stage_clear_turns_the_level_and_brings_the_chase_platform()
    {
        var player = ToTheFirstTurn();
        Assert.Equal((1, 2), (Level_Manager.Level_Direction, Level_Manager.Level_Progress_ARY));
        int segments = GameObject.Find("Level_Manager").GetComponent<Level_Manager>().Level_HowMuch;
        Assert.Equal(-10 * segments, GameObject.Find("LevelTurn_DownToRight(Clone)").transform.position.y); // after that many segments of 10
        Assert.True(In(GameObject.Find("Canvas"), "ButtonRotating_DownToRight"));
        Assert.Equal("1-1 clear\nnext 1-2", GameObject.Find("Hint").GetComponent<Text>().text.TrimEnd());
        Assert.Equal(0, Camera_Follow.Rot_Target);
        Move(player, 0.25f, 0, 20);
        var chase = GameObject.Find("Chase_Platform(Clone)").transform;
        Assert.Equal(player.transform.position.x - 12, chase.position.x, 3);

        // backing into the chase platform costs 1 HP, knocks the player on and plays Rote_Hurt
        Player_Control.RIGID.simulated = true;
        player.transform.position = chase.position + new Vector3(0.7f, 0);
        Game.Run(3);
        Assert.Equal(3, Player_Status.Player_HP);
        Assert.True(In(player, "Rote_Hurt"));
        Assert.True(player.transform.position.x > chase.position.x + 0.9f);

        Move(player, 0.25f, 0, 120); // the camera turns a second after the buttons
        Assert.Equal(90, Camera_Follow.Rot_Target);
        Assert.Equal(90, GameObject.Find("Main_Camera").transform.eulerAngles.z, 0);
    }

    [Fact]
    public void The_start_area_props_fill_launch_kill_and_build()
    {
        Game.Load(Scene0.Build);
        var before = Engine.SceneObjects.ToList();
        Game.Run(1);
        var made = Engine.SceneObjects.Except(before).Where(g => g.transform.parent == null).ToList();
        foreach (var point in GameObject.Find("Level_Spawn").GetComponent<Level_Spawn>().Spawn_Point)
            Assert.Contains(made, g => Mathf.Abs(g.transform.position.y - point.transform.position.y) < 0.1f);
        var crate = made.Single(g => g.name == "Crate(Clone)");
        var wallSpawn = GameObject.Find("Wall_Spawn").GetComponent<Wall_Spawn>();
        var left = wallSpawn.Wall_Child_1.GetComponent<Ground_Spawn>();
        var right = wallSpawn.Wall_Child_2.GetComponent<Ground_Spawn>();
        var grounds = Engine.SceneObjects.Where(g => g.name.StartsWith("Ground_") && g.name.EndsWith("(Clone)")).ToList();
        Assert.Contains(grounds, g => g.transform.parent == left.transform && g.transform.localScale.x > 0);
        Assert.Contains(grounds, g => g.transform.parent == right.transform && g.transform.localScale.x < 0);
        Assert.All(grounds, g => Assert.Contains(left.Spawn_Ground.Concat(right.Spawn_Ground), p => p.position == g.transform.position));
        Assert.Contains(made, g => g.tag == "Enermy" && left.Spawn_Enermy.Concat(right.Spawn_Enermy).Any(p => (p.position - g.transform.position).magnitude < 0.1f));
        Game.Run(4);
        Game.Press("Jump", 1); // past the title
        Game.Run(50);
        Assert.False(crate); // the crate's animation ended with DIE

        // the bouncer launches the player and refills the charges used
        var player = GameObject.Find("Player");
        player.transform.position = new Vector3(-2.5f, -4.5f);
        Game.Press("Jump", 1);
        Assert.Equal(3, Player_Control.Bullet_Count);
        Game.Run(35);
        Assert.Equal(4, Player_Control.Bullet_Count);
        Assert.True(player.transform.position.y > -4 && Player_Control.RIGID.velocity.y > 0);

        // the acid (a trigger) and the spikes (solid) kill enemies outright, no combo, and take gems
        var enemy = GameObject.Find("SwimmingPool_Enermy_Simple").GetComponent<ObjectPool>().Object;
        var gem = GameObject.Find("SwimmingPool_Gem").GetComponent<ObjectPool>().Object;
        var victims = new[] { new Vector3(2.6f, -14), new Vector3(-2.6f, -17.8f) }
            .SelectMany(at => new[] { Object.Instantiate(enemy, at, Quaternion.identity), Object.Instantiate(gem, at, Quaternion.identity) }).ToList();
        Game.Run(3);
        Assert.All(victims, v => Assert.False(v.activeSelf));
        Assert.Equal(0, Player_ComboSystem.Combo_Count);

        // the wall comes when the player is 5 above the Wall_Spawn; 20 below it, it goes
        Move(player, 0, -26 - player.transform.position.y, 1);
        Assert.Equal(new Vector3(-1.5f, -32), GameObject.Find("Wall").transform.position);
        Move(player, 0, -25, 1);
        Game.Run(51);
        Assert.False(wallSpawn);
    }
}
