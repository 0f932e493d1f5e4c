using UnityEngine;
using UnityEngine.UI;

/// <summary>Scene parts the tests share; call them inside a build action.</summary>
public static class Rig
{
    /// <summary>A pool object of that name holding howMany copies of prefab.</summary>
    public static ObjectPool Pool(string name, GameObject prefab, int howMany)
    {
        var pool = new GameObject(name).AddComponent<ObjectPool>();
        pool.Object = prefab;
        pool.HowMany = howMany;
        return pool;
    }

    static T Part<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    /// <summary>The player at that point, with what its scripts look up: the layers, dust pools,
    /// Bullet_Text, a camera and a HUD with its charge counter (both disabled, as before the title is
    /// passed; the HUD's Start would hold the player still). Its animator: "Idle", "Rotating" (0.3 s).</summary>
    public static Player_Control Player(Vector3 at)
    {
        Engine.LayerNames[8] = "Ground";
        Engine.LayerNames[9] = "Wall";
        Pool("SwimmingPool_JumpDust", null, 0);
        Pool("SwimmingPool_RunDust", null, 0);
        Part<TextMesh>("Bullet_Text");
        Part<Camera_Follow>("Main_Camera").enabled = false;
        var light = new AnimatorController();
        light.State("UILight_AttackTime");
        var ui = Part<UI_Manager>("Canvas");
        ui.enabled = false;
        (ui.AttackTime_Image, ui.AttackTime_Text, ui.AttackTime_Text_Inside) = (Part<Image>("AttackTime"), Part<Text>("AT_Text"), Part<Text>("AT_In"));
        (ui.AtttackTime_Light = Part<Animator>("AT_Light")).runtimeAnimatorController = light;

        var player = new GameObject("Player") { tag = "Player" };
        player.transform.position = at;
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 1f);
        var ac = new AnimatorController();
        ac.State("Idle");
        ac.State("Rotating", 0.3f);
        player.AddComponent<Animator>().runtimeAnimatorController = ac;
        var pc = player.AddComponent<Player_Control>();
        (pc.Speed_Max_X, pc.Speed_Add_Y, pc.Speed_DropMax_Y, pc.Bullet_Force, pc.Stop_CD_Full) = (5, 6, -10, 4, 0.1f);
        for (int i = 0; i < 2; i++)
        {
            var feet = new GameObject("Ground_Checker").transform;
            feet.SetParent(player.transform);
            feet.localPosition = new Vector3(i * 0.4f - 0.2f, -0.55f - i * 0.05f, 0);
            pc.Ground_Checker[i] = feet;
        }
        player.AddComponent<Player_Status>();
        return pc;
    }
}
