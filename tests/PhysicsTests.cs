/*
 * Drops the player from 1.5 above an enemy with no charges left and requires landing on top of it
 * to give back all 4 charges while HP stays at 4.
 */
using UnityEngine;
using Xunit;

public class PhysicsTests
{
    [Fact]
    public void Landing_on_an_enemy_refills_the_charges_and_costs_no_HP()
    {
        Play.Start();
        Play.Player.transform.position = new Vector3(0, 2.5f, 0);
        var enermy = Play.Enermy("Simple", new Vector3(0, 1, 0));
        Player_Control.Bullet_Count = 0;
        Play.Until(() => Player_Control.Bullet_Count == 4);
        Assert.Equal((4, 4), (Player_Control.Bullet_Count, Player_Status.Player_HP));
        Assert.True(Play.At.y > enermy.transform.position.y + 0.5f); // refilled on top of it, not on the ground below
    }
}
