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
}
