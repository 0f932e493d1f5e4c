// Scene 0's boss prefab: the Boss with three cannons, its core (HP in parts of 10) and its blade,
// shown only while it slashes.
using UnityEngine;

public static partial class Scene0
{
    /// <summary>
    /// Built off-scene at (1000, 1000); Level turns it into a prefab that the turn segments carry.
    /// </summary>
    static GameObject Boss()
    {
        var b = Make("Boss", null, 1000, 1000);
        Look(b);
        var c = new AnimatorController();
        c.State("Sleep");
        c.State("Idle", 1f, loop: true).Event(0.5f, "Step");
        // Slash lasts 2 s, returns to Idle and turns Boss_Blade on while it runs. Its events fire
        // in order: Charge at 0.2 s, Foward at 0.5 s, Slash_S and Shock at 0.6 s, Back at 1.2 s
        // and Slash_False at 1.9 s.
        c.State("Slash", 2f, "Idle", activates: "Boss_Blade").Event(0.2f, "Charge").Event(0.5f, "Foward").Event(0.6f, "Slash_S")
            .Event(0.6f, "Shock").Event(1.2f, "Back").Event(1.9f, "Slash_False");
        c.State("Hurt", 0.3f, "Idle");
        c.State("Die").Event(0, "Boom");
        // The Live trigger wakes the boss. Die is given no source state. Hurt interrupts both Idle
        // and Slash, and Idle goes to Slash when the bool Slash is true.
        c.Trigger("Sleep", "Idle", "Live").Trigger(null, "Die", "Die").Trigger("Idle", "Hurt", "Hurt").Trigger("Slash", "Hurt", "Hurt")
            .When("Idle", "Slash", ("Slash", '=', true));
        var anime = Anime(b, c);

        var boss = b.AddComponent<Boss>();
        boss.Time_Dis_Max = 0.5f;
        boss.AS = b.AddComponent<AudioSource>();
        // Boss clips are picked by index: Step, Charge, Slash, Boom, then a 120 s theme.
        boss.AC = new[] { Clip("Step"), Clip("Charge"), Clip("Slash"), Clip("Boom"), Clip("Boss_Theme", 120) };
        boss.Cannon = new Animator[3];
        boss.Cannon_Transform = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            // The cannons sit at x −2.5, 0 and 2.5 and are turned to 210°, 180° and 150°, for i =
            // 0, 1, 2.
            var cannon = Make("Cannon_" + (i + 1), b, 2.5f * (i - 1), -1.5f);
            cannon.transform.localRotation = Quaternion.Euler(0, 0, 180 - 30 * (i - 1));
            Look(cannon);
            boss.Cannon[i] = Anime(cannon, Once("Fire", 1f));
            boss.Cannon_Transform[i] = cannon.transform;
        }

        var core = Make("Boss_Core", b, 0, -0.5f);
        core.tag = "Enermy";
        Look(core);
        var heart = core.AddComponent<Boss_Core>();
        heart.Boss_HP = 20;
        heart.Boss_HP_Part = 10;
        heart.ANIME = anime;
        heart.Boss_Action = boss;
        // The core's 2 by 2 trigger box is tagged Enermy.
        heart.COLLIDER = Box(core, 2, 2, true);
        heart.Light = core.AddComponent<Light>();
        heart.invis_Time_Full = 1;

        var blade = Make("Boss_Blade", b, 0, -3);
        Box(blade, 8, 1.5f, true);
        blade.AddComponent<Boss_Blade>().KnockBack_Force = 8;
        // Kept off until the Slash state activates it.
        blade.SetActive(false);
        return b;
    }
}
