using System.Linq;
using UnityEngine;
using Xunit;

public class EnermyTests
{
    /// <summary>Each kind, placed near the player (held still, so no contacts), moves and
    /// attacks as its script says.</summary>
    [Theory]
    [InlineData("AttackBoom"), InlineData("AttackDodge"), InlineData("AttackMoveX"), InlineData("BouncLR"), InlineData("ChargeX")]
    [InlineData("ChargeY"), InlineData("ChaseEach"), InlineData("HurtDodge"), InlineData("RotatingMyself"), InlineData("RotatingWithS")]
    [InlineData("ShootForce"), InlineData("Simple"), InlineData("StandShoot"), InlineData("Walk"), InlineData("WalkChase")]
    public void Each_enermy_kind_moves_and_attacks_as_its_script_says(string kind)
    {
        Play.Start();
        Player_Control.RIGID.simulated = false;
        var at = Play.At + kind switch
        {
            "BouncLR" => new Vector3(-2.5f, -3), "Walk" => new Vector3(-1, 0), "WalkChase" => new Vector3(1, 0), "ChargeY" => new Vector3(1, 2),
            "ChargeX" or "ChaseEach" or "AttackBoom" or "RotatingWithS" => new Vector3(2, 2), _ => new Vector3(2, 0),
        };
        var e = Play.Enermy(kind, at);
        var body = e.GetComponent<Rigidbody2D>();
        Vector2 V() => body.velocity;
        float Toward() { var v = V().normalized; var t = ((Vector2)(Play.At - e.transform.position)).normalized; return v.x * t.x + v.y * t.y; }
        int Balls() => Play.Active("DmgBall(Clone)");
        void Attack<T>(System.Action<T> cooled) { Player_Control.Attacking = true; cooled(e.GetComponent<T>()); Game.Run(1); }
        Game.Run(2);
        switch (kind)
        {
            case "AttackBoom": // chases at Speed; four balls when the player attacks, cooldown allowing
                Assert.True(V().magnitude > 0.99f && Toward() > 0.99f);
                Attack<Enermy_AttackBoom>(_ => { });
                Assert.Equal(0, Balls());
                Attack<Enermy_AttackBoom>(s => s.Boom_CD = 2.1f);
                Assert.Equal((4, "Enermy_AttackBoom_Boom"), (Balls(), Play.State(e)));
                break;
            case "AttackDodge": // homes in; dashes away when the player attacks
                Game.Run(10);
                Assert.True(Toward() > 0.9f);
                Attack<Enermy_AttackDodge>(s => s.Dodge_CD = 1.1f);
                Assert.True(V().magnitude > 3.9f && Toward() < -0.99f); // Speed * 0.8 * deltaTime
                Assert.Equal("Enermy_AttackDodge_Dodge", Play.State(e));
                break;
            case "AttackMoveX": // moves the level's way (direction 0: up); sidesteps and shoots when the player attacks
                Assert.Equal(new Vector2(0, 1), V());
                Attack<Enermy_AttackMoveX>(s => s.Dodge_CD = 1.1f);
                Assert.Equal((2f, 1), (System.Math.Abs(V().x), Balls()));
                Level_Manager.Level_Direction = 1; // along a corridor: moves along x, sidesteps along y
                e.SendMessage("Draw");
                Player_Control.Attacking = false;
                Game.Run(1);
                var before = Play.Actives();
                Attack<Enermy_AttackMoveX>(s => { s.Dodge_CD = 1.1f; s.Shoot_Dir = -1; });
                Assert.Equal((1f, -2f), (V().x, V().y)); // steps down, and fires up, away from its step
                var shot = Play.Since(before).Single(g => g.name == "DmgBall(Clone)").transform;
                float from = shot.position.y;
                Game.Run(5);
                Assert.True(shot.position.y > from);
                break;
            case "BouncLR": // flies sideways, turning back at a wall
                Assert.True(V().x < 0);
                Play.Until(() => V().x > 0);
                Assert.Equal(-2.8f, e.transform.position.x, 1); // at the left wall
                break;
            case "ChargeX": // charges at the player, the cross speed damped
            case "ChargeY":
                Game.Run(20);
                Assert.True(Toward() > 0.5f);
                Assert.True(System.Math.Abs(kind == "ChargeX" ? V().y / V().x : V().x / V().y) < 0.1f);
                break;
            case "ChaseEach": // faces the player; each loop of its idle dashes straight at it
                Assert.True(e.transform.localScale.x < 0 && V().magnitude > 2.99f && Toward() > 0.99f);
                break;
            case "HurtDodge": // chases; the first hit takes its helmet, it jumps away and chases 7 times as fast
                Game.Run(10);
                Assert.True(Toward() > 0.9f);
                e.SendMessage("Make_Damage", 1);
                Assert.True(e.activeSelf && Toward() < -0.99f);
                Assert.Equal(("NoHelmet", 7f), (e.GetComponent<SpriteRenderer>().sprite.name, e.GetComponent<Enermy_HurtDodge>().Speed_Times));
                break;
            case "RotatingMyself": // drifts up the shaft, swaying from side to side
                var sides = new System.Collections.Generic.HashSet<float>();
                for (int i = 0; i < 120; i++) { Game.Run(1); sides.Add(Mathf.Sign(V().x)); }
                Assert.True(V().y > 1 && sides.Count == 2);
                break;
            case "RotatingWithS": // spins in place
                Game.Run(48);
                Assert.Equal((90f, at), ((float)System.Math.Round(e.transform.eulerAngles.z), e.transform.position));
                break;
            case "ShootForce": // turns its back to the player; each loop it shoots at it and recoils away
            case "StandShoot": // stands still facing the player, shoots at it every Shoot_CD_Full
                if (kind == "StandShoot") e.GetComponent<Enermy_StandShoot>().Shoot_CD = 2;
                Play.Until(() => Balls() > 0, 60);
                var ball = Engine.SceneObjects.Single(g => g.name == "DmgBall(Clone)" && g.activeSelf).transform;
                float x = ball.position.x;
                Game.Run(5);
                Assert.True(ball.position.x < x);
                Assert.True(kind == "StandShoot" ? e.transform.position == at : Toward() < -0.99f);
                break;
            case "Simple": // pushes toward the player up to Speed_Max
                Game.Run(60);
                Assert.True(Toward() > 0.99f);
                Assert.InRange(V().magnitude, 1.4f, 1.5f);
                break;
            case "Walk": // walks the ground, turning back at its edge
                Assert.Equal(2f, V().x);
                Play.Until(() => e.transform.localScale.x < 0, 80);
                Assert.InRange(e.transform.position.x, 0.9f, 1.3f); // Start_Ground ends at 1.5
                Game.Run(20);
                Assert.Equal((-2f, -0.1f), (V().x, (float)System.Math.Round(e.transform.position.y, 2)));
                break;
            case "WalkChase": // walks toward the player, facing it
                Game.Run(20);
                Assert.True(V().x < -0.5f && e.transform.localScale.x < 0);
                break;
        }
    }
}
