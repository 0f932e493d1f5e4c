using UnityEngine;
using Xunit;

public class AnimatorTests
{
    [Fact]
    public void A_spin_attacks_until_its_state_ends()
    {
        Game.Load(() => Rig.Player(new Vector3(0, 50, 0)));
        Game.Run(1);
        Game.Press("Jump", 1); // in the air: a spin
        Assert.True(Player_Control.ANIME.GetCurrentAnimatorStateInfo(0).IsName("Rotating"));
        Assert.True(Player_Control.Attacking);
        Assert.True(Player_Muteki.Attack_ING);
        Game.Run(15);
        Assert.False(Player_Control.Attacking);
        Assert.False(Player_Muteki.Attack_ING);
        Assert.Equal("", Game.Log.ToString());
    }

    [Fact]
    public void Hurt_takes_control_away_until_its_state_ends()
    {
        Game.Load(() => Rig.Player(new Vector3(0, 50, 0)));
        Game.Run(1);
        Player_Control.ANIME.SetTrigger("Hurt");
        Game.Run(1);
        Assert.False(Player_Control.ABLE);
        Assert.True(Player_Muteki.Muteki_ING);
        Game.Run(25);
        Assert.True(Player_Control.ABLE);
        Assert.Equal("", Game.Log.ToString());
    }

    [Fact]
    public void An_effect_goes_back_to_its_pool_on_its_Bye_event()
    {
        Game.Load(() => Rig.Pool("SwimmingPool_Slash", Rig.Effect("Slash", "SwimmingPool_Slash"), 1));
        var pool = GameObject.Find("SwimmingPool_Slash").GetComponent<ObjectPool>();
        pool.GetOne(Vector3.zero, Quaternion.identity, Vector3.one);
        var effect = GameObject.Find("Slash(Clone)");
        Game.Run(9);
        Assert.True(effect.activeSelf);
        Game.Run(2);
        Assert.False(effect.activeSelf);
        pool.GetOne(Vector3.zero, Quaternion.identity, Vector3.one); // the same copy comes out again
        Assert.True(effect.activeSelf);
        Assert.Single(Engine.SceneObjects, o => o.name == "Slash(Clone)");
        Assert.Equal("", Game.Log.ToString());
    }
}
