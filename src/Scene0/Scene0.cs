// Builds build scene 0, the game's own start, in code: the objects, prefabs, animator controllers
// and inspector values that a Unity scene would hold, in their plainest working form, with blank
// sprites and sounds. Prefabs sit far off (1000, 1000) and out of the scene.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene0
{
    /// <summary>
    /// Layer numbers used by the scene objects; Settings gives them names and turns off some pairs
    /// of collisions.
    /// </summary>
    public const int Ground = 8, Wall = 9, PlayerLayer = 10, EnermyLayer = 11, GemLayer = 12;

    /// <summary>
    /// The order is fixed because Wave's LevelEnermy arrays pick kinds by index: 0 is AttackBoom,
    /// 11 is Simple and 14 is WalkChase. Each name also names a prefab and its pool,
    /// "SwimmingPool_Enermy_" plus the kind.
    /// </summary>
    public static readonly string[] Enermy_Kinds =
    {
        "AttackBoom", "AttackDodge", "AttackMoveX", "BouncLR", "ChargeX", "ChargeY", "ChaseEach", "HurtDodge",
        "RotatingMyself", "RotatingWithS", "ShootForce", "Simple", "StandShoot", "Walk", "WalkChase",
    };

    /// <summary>
    /// Settings runs first so layers have names before objects use them. Player comes before the
    /// cloak, which needs its Cloak_Point child. Pools comes before Level because Props, called
    /// from Level, finds the enemy pools by name.
    /// </summary>
    public static void Build()
    {
        Settings();
        var player = Player();
        var cloak = Make("Cloak");
        Look(cloak);
        var follow = cloak.AddComponent<Cloak_Folliw>();
        follow.Cloak_Point = player.transform.FindChild("Cloak_Point").gameObject;
        follow.SmoothTime = 0.1f;
        cloak.AddComponent<Player_Cloak>();
        // Holds the combo text that Program prints as "combo".
        new GameObject("Bullet_Text").AddComponent<TextMesh>();
        Camera();
        Canvas();
        Pools();
        // A 3 by 1 Ground box under the player's start at the origin, before any segment is
        // placed.
        Box(Make("Start_Ground", null, 0, -1f), 3, 1).gameObject.layer = Ground;
        Level();
    }

    /// <summary>The game's layer and collision settings.</summary>
    static void Settings()
    {
        Engine.LayerNames[Ground] = "Ground";
        Engine.LayerNames[Wall] = "Wall";
        Engine.LayerNames[PlayerLayer] = "Player";
        Engine.LayerNames[EnermyLayer] = "Enermy";
        Engine.LayerNames[GemLayer] = "Gem";
        // Gems pass through the player, enemies and each other, and enemies pass through each
        // other. The player still collides with enemies, ground and walls.
        Physics2D.IgnoreLayerCollision(PlayerLayer, GemLayer);
        Physics2D.IgnoreLayerCollision(EnermyLayer, GemLayer);
        Physics2D.IgnoreLayerCollision(GemLayer, GemLayer);
        Physics2D.IgnoreLayerCollision(EnermyLayer, EnermyLayer);
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        // Parenting with worldPositionStays false keeps the position given next relative to the
        // parent.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static BoxCollider2D Box(GameObject go, float w, float h, bool trigger = false)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        return box;
    }

    static Rigidbody2D Body(GameObject go, float gravity = 1f)
    {
        var body = go.AddComponent<Rigidbody2D>();
        body.gravityScale = gravity;
        return body;
    }

    static SpriteRenderer Look(GameObject go)
    {
        var sr = go.AddComponent<SpriteRenderer>();
        // A blank sprite named after its object, so each renderer has something to hold.
        sr.sprite = new Sprite(go.name);
        return sr;
    }

    /// <summary>
    /// A mono clip of seconds × 44100 samples at 44100 Hz; the default 0.5 s gives 22050 samples.
    /// </summary>
    static AudioClip Clip(string name, float seconds = 0.5f) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    static AudioSource Sound(GameObject go, string clip, float seconds = 0.5f)
    {
        var source = go.AddComponent<AudioSource>();
        source.clip = Clip(clip, seconds);
        return source;
    }

    static Animator Anime(GameObject go, AnimatorController controller)
    {
        var animator = go.AddComponent<Animator>();
        animator.runtimeAnimatorController = controller;
        return animator;
    }

    /// <summary>An idle state and one state of that length that returns to it.</summary>
    static AnimatorController Once(string state, float length = 0.3f)
    {
        var c = new AnimatorController();
        c.State("Idle");
        c.State(state, length);
        return c;
    }

    /// <summary>
    /// The pool object is named "SwimmingPool_" + name. Effect_PutBack.Namae and Props's
    /// GameObject.Find rely on that exact name. The pool holds a prefab made from the template
    /// rather than the template itself.
    /// </summary>
    static ObjectPool Pool(string name, GameObject prefab, int howMany)
    {
        var pool = new GameObject("SwimmingPool_" + name).AddComponent<ObjectPool>();
        pool.Object = Engine.MakePrefab(prefab);
        pool.HowMany = howMany;
        return pool;
    }

    static GameObject Player()
    {
        var p = Make("Player");
        p.tag = "Player";
        p.layer = PlayerLayer;
        Body(p, 3f);
        Box(p, 0.6f, 0.9f);
        Look(p);
        var c = new AnimatorController();
        c.State("Idle");
        // Both events fire at the start of the jump: the jump sound or impulse and the dust check.
        c.State("Jump").Event(0, "Jump").Event(0, "JumpDust_Check");
        // While Rotating runs it switches on the Rotating_Hitbox child, which is built inactive
        // below.
        c.State("Rotating", 0.4f, activates: "Rotating_Hitbox").Event(0, "Slash").Behaviour(new PlayerSM_Rotating());
        c.State("Hurt", 0.4f).Event(0, "Hurt").Behaviour(new PlayerSM_Hurt());
        c.State("Rote_Hurt", 0.4f).Event(0, "Hurt").Behaviour(new PlayerSM_Hurt());
        c.State("Rest").Behaviour(new PlayerSM_Rest());
        c.State("StandUp", 0.5f).Behaviour(new PlayerSM_StandUp());
        // The Hurt trigger is given no source state. Idle and Jump switch on the IS_LAND
        // parameter: false goes to Jump and true goes back to Idle.
        c.Trigger(null, "Hurt", "Hurt").When("Idle", "Jump", ("IS_LAND", '=', false)).When("Jump", "Idle", ("IS_LAND", '=', true));
        Anime(p, c);

        var control = p.AddComponent<Player_Control>();
        control.Speed_Max_X = 5;
        control.Speed_Add_Y = 9;
        control.Speed_DropMax_Y = -10;
        control.Bullet_Force = 5;
        control.Shoot_CD_Full = 0.2f;
        control.Stop_CD_Full = 0.1f;
        control.Jump_CD_Full = 0.1f;
        control.Jump_AddCount_Max = 5;
        // Two points under the feet, 0.25 to either side and at slightly different heights, for
        // the ground checks.
        control.Ground_Checker = new[] { Make("Ground_Checker_1", p, -0.25f, -0.45f).transform, Make("Ground_Checker_2", p, 0.25f, -0.55f).transform };
        var muteki = p.AddComponent<Player_Muteki>();
        muteki.Flash_CD_Full = 0.1f;
        muteki.Muteki_CD_Full = 20;
        muteki.Muteki_PlusTimes = 20;
        muteki.Count_CD_Full = 0.4f;
        p.AddComponent<Player_Status>();
        p.AddComponent<Player_ComboSystem>().Shadow_CD_Full = 0.1f;
        var sound = p.AddComponent<Player_Sound>();
        sound.AS = p.AddComponent<AudioSource>();
        // The clips are ordered Slash, Hurt, Jump, and Player_Sound picks them by index.
        sound.AC = new[] { Clip("Slash"), Clip("Hurt"), Clip("Jump") };
        p.AddComponent<Player_Collision>();

        var hitbox = Make("Rotating_Hitbox", p);
        Box(hitbox, 1.4f, 1.4f, true);
        var hit = hitbox.AddComponent<Player_Rotating_Hitbox>();
        hit.Damage = 1;
        hit.Attack_CD_Full = 0.2f;
        // Kept off until the Rotating state activates it.
        hitbox.SetActive(false);
        // Made last, but Build finds it by name once Player returns.
        Make("Cloak_Point", p, -0.2f, 0.3f);
        return p;
    }

    static void Camera()
    {
        var cam = Make("Main_Camera", null, 0, -1.5f);
        var follow = cam.AddComponent<Camera_Follow>();
        // Camera following starts switched off.
        follow.enabled = false;
        follow.SmoothTime = 0.15f;
        follow.TurnTime = 0.3f;
        follow.Camera_Z = -10;
        follow.Shock_Times = 0.3f;
        // A 60-second clip that loops and starts playing on its own as background music.
        var music = Sound(cam, "Music", 60);
        music.loop = true;
        music.playOnAwake = true;
    }

    static void Canvas()
    {
        var canvas = Make("Canvas");
        var buttons = new AnimatorController();
        buttons.State("Title");
        buttons.State("Play");
        foreach (var turn in new[] { "RightToDown", "DownToRight", "UpToRight", "RightToUp" }) buttons.State("ButtonRotating_" + turn);
        // The canvas animator goes from Title to Play on the Press trigger; the four
        // ButtonRotating states have no transitions here.
        Anime(canvas, buttons.Trigger("Title", "Play", "Press"));
        var ui = canvas.AddComponent<UI_Manager>();
        ui.HP_Image = Make("HP_Image", canvas).AddComponent<Image>();
        ui.HP_Text = Make("HP_Text", canvas).AddComponent<Text>();
        ui.HP_Text_Inside = Make("HP_Text_Inside", canvas).AddComponent<Text>();
        ui.HP_Light = Anime(Make("HP_Light", canvas), Once("UILight_HP"));
        ui.HPBonus_Image = Make("HPBonus_Image", canvas).AddComponent<Image>();
        ui.HPBonus_Image.fillAmount = 0; // no bonus yet
        ui.AttackTime_Image = Make("AttackTime_Image", canvas).AddComponent<Image>();
        ui.AttackTime_Text = Make("AttackTime_Text", canvas).AddComponent<Text>();
        ui.AttackTime_Text_Inside = Make("AttackTime_Text_Inside", canvas).AddComponent<Text>();
        ui.AtttackTime_Light = Anime(Make("AttackTime_Light", canvas), Once("UILight_AttackTime"));
        ui.GemKoRe = Make("GemKoRe", canvas).AddComponent<Text>();
        ui.Hint = Make("Hint", canvas).AddComponent<Text>();
        ui.Combo_Image = Make("Combo_Image", canvas).AddComponent<Image>();
        ui.AS = Sound(canvas, "HP_Full");
        var light = Make("ScreenLight", canvas);
        light.AddComponent<REee>();
        var lights = new AnimatorController();
        lights.State("Idle");
        lights.State("ScreenLight", 0.3f);
        lights.State("HurtLight", 0.3f);
        // The Light_End state calls Reeee at its end, on the REee component added to the same
        // object.
        lights.State("Light_End", 1f).Event(1f, "Reeee");
        ui.ScreenLight = Anime(light, lights);
    }

    static void Pools()
    {
        // Each of these six effects gets a pool of 6. Its one Play state calls Bye after 0.3 s, so
        // Effect_PutBack can return it to the pool named in Namae.
        foreach (var name in new[] { "BlueExplo1", "BlueExplo2", "GemCollect", "JumpDust", "RunDust", "EffectSlash" })
        {
            var effect = Make(name, null, 1000, 1000);
            Look(effect);
            effect.AddComponent<Effect_PutBack>().Namae = "SwimmingPool_" + name;
            var c = new AnimatorController();
            c.State("Play", 0.3f).Event(0.3f, "Bye");
            Anime(effect, c);
            Pool(name, effect, 6);
        }

        var ball = Make("DmgBall", null, 1000, 1000);
        Look(ball);
        Box(ball, 3, 3, true);
        var dmg = ball.AddComponent<DmgBall>();
        dmg.Scale_Times = 1;
        dmg.Die_CD_Full = 3;
        dmg.KBV = new Vector2(5, 5);
        Pool("DmgBall", ball, 10);

        var corpse = Make("Cropse", null, 1000, 1000);
        Look(corpse);
        Body(corpse);
        var dead = corpse.AddComponent<Corpse>();
        dead.Fly_Force = 8;
        // The corpse holds 17 enemy looks.
        dead.Enermy_Outward = new Sprite[17];
        for (int i = 0; i < 17; i++) dead.Enermy_Outward[i] = new Sprite("Corpse_" + i);
        var fly = new AnimatorController();
        // Fly calls PUT_Early at 0.3 s and PUT at its end, 1 s.
        fly.State("Fly", 1f).Event(0.3f, "PUT_Early").Event(1f, "PUT");
        Anime(corpse, fly);
        Pool("Cropse", corpse, 6);

        var corpseHit = Make("CropseHit", null, 1000, 1000);
        Box(corpseHit, 2, 2, true);
        var hit = corpseHit.AddComponent<Player_Rotating_Hitbox>();
        // The same hitbox script as the player's spin, marked for corpses and with a live time of
        // 0.3 s.
        hit.Is_CropseHit = true;
        hit.Damage = 1;
        hit.Attack_CD_Full = 0.1f;
        hit.LiveTime_Full = 0.3f;
        Pool("CropseHit", corpseHit, 3);

        var gem = Make("Gem", null, 1000, 1000);
        // The GEM tag and Gem layer; Settings stops gems from colliding with the player, enemies
        // and other gems.
        gem.tag = "GEM";
        gem.layer = GemLayer;
        Look(gem);
        Body(gem);
        Box(gem, 0.3f, 0.3f);
        var bounce = gem.AddComponent<Gem_Bouncing>();
        bounce.Distance = 3;
        bounce.Draw_Force = 5;
        bounce.Fly_Force = 10;
        bounce.Looks = new[] { new Sprite("Gem_1"), new Sprite("Gem_2") };
        bounce.Collect_CD_Full = 0.5f;
        Pool("Gem", gem, 10);

        var shadow = Make("PlayerShadow", null, 1000, 1000);
        Look(shadow);
        shadow.AddComponent<Player_Shadow>().COLOR = new Color(0.5f, 0.8f, 1f, 0.6f);
        Pool("PlayerShadow", shadow, 10);

        Enermies();
    }

    /// <summary>An enemy prefab of one kind and its pool: tag, body, solid box, sprite, animator,
    /// its script and contact damage.</summary>
    static void Enermy<T>(string kind, float gravity, AnimatorController anime, System.Action<T> set) where T : MonoBehaviour, new()
    {
        // The name "Enermy_" + kind is also the pool's suffix, which Props uses to find the
        // Simple, ChaseEach, RotatingWithS and Walk prefabs.
        var e = Make("Enermy_" + kind, null, 1000, 1000);
        e.tag = "Enermy";
        e.layer = EnermyLayer;
        Body(e, gravity);
        Box(e, 0.8f, 0.8f);
        Look(e);
        // A kind with no controller of its own gets an Idle state plus one 0.3 s state named
        // "Idle_".
        Anime(e, anime ?? Once("Idle_"));
        set(e.AddComponent<T>());
        e.AddComponent<Enermy_Collision>().KBV = new Vector2(6, 6);
        // Each kind gets a pool of 3.
        Pool("Enermy_" + kind, e, 3);
    }

    static AnimatorController Looping(string function, float at)
    {
        var c = new AnimatorController();
        // One 2-second Idle state that loops and calls the function at the given time in each
        // pass; ShootForce shoots at 1 s.
        c.State("Idle", 2f, loop: true).Event(at, function);
        return c;
    }

    static Transform Child(Component of, string name, float x, float y) => Make(name, of.gameObject, x, y).transform;

    static void Enermies()
    {
        // The chained assignment starts HP full: both HP and HP_Full become 2.
        Enermy<Enermy_AttackBoom>("AttackBoom", 0, Once("Enermy_AttackBoom_Boom"), e => { e.Speed = 1; e.HP = e.HP_Full = 2; e.Drop_Gem = 6; e.Shoot_Speed = 3; e.Boom_CD_Full = 2; });
        Enermy<Enermy_AttackDodge>("AttackDodge", 0, Once("Enermy_AttackDodge_Dodge"), e => { e.Speed = 250; e.Speed_Max = 2; e.HP = e.HP_Full = 2; e.Drop_Gem = 6; e.Dodge_CD_Full = 1; });
        // A child Shoot_Point 0.5 above the enemy.
        Enermy<Enermy_AttackMoveX>("AttackMoveX", 0, null, e => { e.Speed = 1; e.HP = e.HP_Full = 2; e.Drop_Gem = 8; e.Shoot_Speed = 3; e.Dodge_CD_Full = 1; e.Shoot_Point = Child(e, "Shoot_Point", 0, 0.5f); });
        Enermy<Enermy_BouncLR>("BouncLR", 1, Once("Enermy_BouncingLR_Bounc"), e => { e.Speed = 2; e.HP = e.HP_Full = 1; e.Drop_Gem = 4; });
        Enermy<Enermy_ChargeX>("ChargeX", 0, null, e => { e.Speed = 250; e.Speed_Max = 3; e.DeForce_Y = 0.5f; e.HP = e.HP_Full = 1; e.Drop_Gem = 4; });
        Enermy<Enermy_ChargeY>("ChargeY", 0, null, e => { e.Speed = 250; e.Speed_Max = 3; e.DeForce_X = 0.5f; e.HP = e.HP_Full = 1; e.Drop_Gem = 4; });
        Enermy<Enermy_ChaseEach>("ChaseEach", 0, Looping("Hasshin", 0), e => { e.Speed = 3; e.HP = e.HP_Full = 1; e.Drop_Gem = 6; });
        Enermy<Enermy_HurtDodge>("HurtDodge", 0, null, e => { e.Speed = 250; e.Speed_Max = 1.5f; e.HP = e.HP_Full = 2; e.Drop_Gem = 10; e.Dodge_Force = 5; e.WithHelmet = new Sprite("WithHelmet"); e.NoHelmet = new Sprite("NoHelmet"); });
        Enermy<Enermy_RotatingMyself>("RotatingMyself", 0, null, e => { e.Speed = 100; e.SpeedMax = 1.5f; e.HP = e.HP_Full = 1; e.Drop_Gem = 4; e.Turn_CD_Full = 1; });
        Enermy<Enermy_RotatingWithS>("RotatingWithS", 0, null, e => { e.Speed = 90; e.HP = e.HP_Full = 1; e.Drop_Gem = 4; });
        Enermy<Enermy_ShootForce>("ShootForce", 0, Looping("Shoot", 1), e => { e.Speed = 2; e.Shoot_Speed = 3; e.HP = e.HP_Full = 1; e.Drop_Gem = 6; });
        Enermy<Enermy_Simple>("Simple", 0, null, e => { e.Speed = 250; e.Speed_Max = 1.5f; e.HP = e.HP_Full = 1; e.Drop_Gem = 2; });
        Enermy<Enermy_StandShoot>("StandShoot", 0, Once("Enermy_StandShoot_Shoot"), e => { e.Shoot_Speed = 3; e.Shoot_CD_Full = 2; e.HP = e.HP_Full = 1; e.Drop_Gem = 6; e.Shoot_Point = Child(e, "Shoot_Point", 0.5f, 0); });
        // Walk uses gravity 1 and two ground points at its foot, 0.2 and 0.5 to the right, for its
        // turn check.
        Enermy<Enermy_Walk>("Walk", 1, null, e => { e.Speed = 100; e.Turn_CD_Full = 0.5f; e.HP = e.HP_Full = 1; e.Drop_Gem = 4; e.Ground_Checker = new[] { Child(e, "Ground_Checker_1", 0.2f, -0.5f), Child(e, "Ground_Checker_2", 0.5f, -0.5f) }; });
        Enermy<Enermy_WalkChase>("WalkChase", 1, null, e => { e.Speed = 250; e.Speed_Max = 2; e.HP = e.HP_Full = 1; e.Drop_Gem = 4; });
    }
}
