using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static LevelTests;

/// <summary>The boss, with its blade's hit and its sounds, through scene 0 at level 5's turn.</summary>
public class BossTests
{
    [Fact]
    public void The_boss_wakes_fires_slashes_breaks_and_ends_the_game()
    {
        var player = ToTheFirstTurn();
        Move(player, 0.25f, 0, 180); // on along the corridor, past the first turn piece
        Level_Manager.Level = 5;
        Level_Manager.Level_Progress = 10; // the stage is clear: at level 5 the turn goes down
        Move(player, 0.25f, 0, 100);
        var point = GameObject.Find("LevelTurn_RightToDown(Clone)").GetComponent<Spawn_Wall>().Spawn_Point.position;
        var boss = GameObject.Find("Boss(Clone)");
        var core = boss.transform.FindChild("Boss_Core").gameObject;
        var act = boss.GetComponent<Boss>();
        Assert.Equal(point + new Vector3(0, 15), boss.transform.position);
        var music = GameObject.Find("Main_Camera").GetComponent<AudioSource>();
        Assert.True(music.clip == act.AC[4] && music.isPlaying);
        var heard = new List<string>();
        void Run(int frames) { for (int i = 0; i < frames; i++) { Game.Run(1); if (act.AS.clip?.name != heard.LastOrDefault()) heard.Add(act.AS.clip?.name); } }

        // 15 below it, it wakes; 4 s on, the player being far below, the three cannons fire once each
        Move(player, (point.x - player.transform.position.x) / 20, 0, 20);
        Move(player, 0, -0.25f, 5);
        Assert.True(In(boss, "Sleep"));
        Move(player, 0, -0.25f, 1); // below the turn's spawn point
        Assert.True(In(boss, "Idle"));
        Run(195);
        Assert.False(act.Shooting);
        Run(135);
        Assert.Equal(new[] { 0, 1, 2 }, act.Cannon_Order.OrderBy(i => i));
        Assert.Equal(3, Engine.SceneObjects.Count(g => g.name == "DmgBall(Clone)" && g.activeSelf));
        Assert.Equal(10, Engine.SceneObjects.Count(g => g.name == "DmgBall(Clone)")); // all from the pool

        // the player within 3 below: at 8 s it slashes; the blade costs 1 HP, knocks up, plays Rote_Hurt
        for (int i = 0; i < 100 && !In(boss, "Slash"); i++) Move(player, 0, boss.transform.position.y - 2.5f - player.transform.position.y, 1);
        Assert.True(In(boss, "Slash") && act.ActionRe_Time < 0.1f);
        Player_Control.RIGID.simulated = true;
        Run(2);
        Assert.Equal(3, Player_Status.Player_HP);
        Assert.True(In(player, "Rote_Hurt") && Player_Control.RIGID.velocity.y > 5);
        Run(100);

        // the core takes hits in parts of 10; each emptied part pushes the boss back
        Move(player, 0, core.transform.position.y - player.transform.position.y, 1);
        Player_Control.RIGID.simulated = true;
        Game.Press("Jump", 1); // a spin
        Run(2);
        var heart = core.GetComponent<Boss_Core>();
        Assert.Equal((20, 9), (heart.Boss_HP, heart.Boss_HP_Part));
        float y = boss.transform.position.y;
        for (int i = 0; i < 9; i++) core.SendMessage("Make_Damage", 1);
        Assert.Equal((10, 10), (heart.Boss_HP, heart.Boss_HP_Part));
        Assert.Equal(y + 1, boss.transform.position.y, 3);
        Assert.False(heart.COLLIDER.enabled);
        for (int i = 0; i < 20; i++) core.SendMessage("Make_Damage", 1);
        Run(5);
        Assert.True(In(boss, "Die"));
        Assert.Contains(Engine.SceneObjects, g => g.name == "BlueExplo1(Clone)" && g.activeSelf);
        Assert.Equal(new[] { "Step", "Charge", "Slash", "Boom" }, heard);

        // 10 s on, the end light plays, then scene 0 loads again
        Run(485);
        Assert.False(heart.COLLIDER.enabled || heart.Light.enabled); // dead, it stays unhittable
        Assert.False(In(GameObject.Find("ScreenLight"), "Light_End"));
        Run(20);
        Assert.True(In(GameObject.Find("ScreenLight"), "Light_End"));
        Run(60);
        Assert.Null(GameObject.Find("Boss(Clone)"));
        Assert.False(Level_Manager.BossBattle);
    }
}
