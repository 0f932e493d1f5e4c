using UnityEngine;
using Xunit;

public class PhysicsTests
{
    /// <summary>An enemy with contact damage.</summary>
    static GameObject Enemy(Vector3 at)
    {
        var enemy = new GameObject("Enemy") { tag = "Enermy" };
        enemy.transform.position = at;
        enemy.AddComponent<Rigidbody2D>().gravityScale = 0;
        enemy.AddComponent<BoxCollider2D>();
        enemy.AddComponent<Enermy_Collision>();
        return enemy;
    }

    [Fact]
    public void Landing_on_an_enemy_refills_the_charges_and_costs_no_HP()
    {
        Game.Load(() => { Rig.Player(new Vector3(0, 1.5f, 0)); Enemy(Vector3.zero); });
        Game.Run(1);
        Player_Control.Bullet_Count = 0;
        Game.Run(30);
        Assert.Equal(4, Player_Control.Bullet_Count);
        Assert.Equal(4, Player_Status.Player_HP);
        Assert.Equal("", Game.Log.ToString());
    }

    [Fact]
    public void A_kill_zone_kills_an_enemy_that_enters_it()
    {
        Game.Load(() =>
        {
            new GameObject("Player").AddComponent<Player_Control>().enabled = false; // what the enemy chases
            foreach (var fx in new[] { "BlueExplo1", "BlueExplo2", "Cropse" })
                Rig.Pool("SwimmingPool_" + fx, Rig.Effect(fx, "SwimmingPool_" + fx), 1);
            Rig.Pool("SwimmingPool_Gem", null, 0);
            var enemy = new GameObject("Enermy_Simple") { tag = "Enermy" };
            enemy.AddComponent<Rigidbody2D>();
            enemy.AddComponent<BoxCollider2D>();
            var simple = enemy.AddComponent<Enermy_Simple>();
            (simple.HP_Full, simple.Speed_Max) = (3, 10);
            Rig.Pool("SwimmingPool_Enermy_Simple", Engine.MakePrefab(enemy), 1);
            var zone = new GameObject("Zone").AddComponent<BoxCollider2D>();
            (zone.size, zone.isTrigger) = (new Vector2(4, 1), true);
            zone.gameObject.AddComponent<Level_Trigger4Enermy>().Kill_Enermy = true;
        });
        GameObject.Find("SwimmingPool_Enermy_Simple").GetComponent<ObjectPool>().GetOne(new Vector3(0, 2, 0), Quaternion.identity, Vector3.one);
        var dropped = GameObject.Find("Enermy_Simple(Clone)");
        Game.Run(10);
        Assert.True(dropped.activeSelf);
        Game.Run(30); // falls into the zone
        Assert.False(dropped.activeSelf); // back in its pool
        Assert.True(dropped.GetComponent<Enermy_Simple>().HP <= 0);
        Assert.Equal("", Game.Log.ToString());
    }
}
