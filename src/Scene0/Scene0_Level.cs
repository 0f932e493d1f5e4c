// Scene 0's level: the first pieces placed at the start, the pools of segments, platforms, ruins,
// enemy waves and sunlight beams, the four turn segments and the props in the start area. A
// segment is 10 long; a shaft is 6.4 wide between Wall boxes, a corridor 6.4 high. The turn up has
// ledges up to the up shaft's first platform.
using UnityEngine;

public static partial class Scene0
{
    const float Far = 20;
    // Walls are this thick, centred 4 from the way's centre line: 3.2 inside, so by any wall, floor or
    // ceiling the player's centre stays within 3 of that line, where Camera_Follow follows it.
    const float Thick = 1.6f;

    static GameObject Solid(GameObject parent, string name, float x, float y, float w, float h, int layer = Ground)
    {
        var go = Make(name, parent, x, y);
        go.layer = layer;
        Box(go, w, h);
        Look(go);
        return go;
    }

    static void Level()
    {
        var chase = Make("Chase_Platform", null, 1000, 1000);
        chase.layer = Ground; // a platform: the player it bounces can jump off it
        Box(chase, 9, 1);
        Look(chase);
        var platform = chase.AddComponent<Chase_Platform>();
        platform.Distance = 12; // far enough behind that one missed jump in an up shaft lands on the platform below
        platform.Pon_Force = 8;
        Engine.MakePrefab(chase);

        var boss = Engine.MakePrefab(Boss());
        var turns = new[]
        {
            Turn("LevelTurn_DownToRight", 4.5f, -5, chase, boss, 0, -5, (-4, -5, Thick, 10), (0, -9, 9, Thick), (4, -0.9f, Thick, 1.8f)),
            Turn("LevelTurn_RightToDown", 4.5f, -4, chase, boss, 4.5f, -8, (4.5f, 4, 10, Thick), (8.5f, 0, Thick, 9)),
            Turn("LevelTurn_RightToUp", 4.5f, 4, chase, boss, 1.5f, -2.75f, (4.5f, -4, 10, Thick), (8.5f, 0, Thick, 9), (3, -0.5f, 1.5f, 0.5f), (6, 3, 1.5f, 0.5f), (2.05f, 6.5f, 1.5f, 0.5f)),
            Turn("LevelTurn_UpToRight", 4.5f, 5, chase, boss, 6.5f, 2.25f, (-4, 5, Thick, 10), (0.5f, 9, 10, Thick), (4, 0.9f, Thick, 1.8f)),
        };

        Pool("Backgorund", Segment(turns), 4);
        // After the pool's copies, whose Awake each counts a segment drawn: its Awake sets progress to 0.
        new GameObject("Level_Manager").AddComponent<Level_Manager>().Level_HowMuch = 10;
        Pool("Platform", Platform(), 4);
        Pool("Platform_R", Platform_R(), 4);
        Pool("Ruins", Ruins("Ruins"), 4);
        Pool("Ruins_R", Ruins("Ruins_R"), 4);
        Pool("Enermy", Wave(), 4);
        Pool("SunLight", SunLight(), 4);

        Segment(turns).transform.position = Vector3.zero;
        Platform().transform.position = new Vector3(0, -10);
        Ruins("Ruins").transform.position = new Vector3(0, -10);
        Wave().transform.position = new Vector3(0, -10);
        var light = SunLight();
        light.transform.position = new Vector3(0, -5);
        light.transform.localScale = new Vector3(1, 1, -1);
        Props();
    }

    /// <summary>A shaft segment: side walls, the next segment's point, and the turn prefabs.</summary>
    static GameObject Segment(GameObject[] turns)
    {
        var s = Make("Backgorund", null, 1000, 1000);
        var bg = Make("BG", s);
        Solid(bg, "Wall_L", -4, -5, Thick, 10, Wall);
        Solid(bg, "Wall_R", 4, -5, Thick, 10, Wall);
        bg.SetActive(false);
        var wall = s.AddComponent<Spawn_Wall>();
        wall.BG_Dachi = new[] { bg };
        wall.Spawn_Point = Make("Spawn_Point", s, 0, -10).transform;
        wall.LevelTurn_DownToRight = turns[0];
        wall.LevelTurn_RightToDown = turns[1];
        wall.LevelTurn_RightToUp = turns[2];
        wall.LevelTurn_UpToRight = turns[3];
        wall.Far = Far;
        wall.Plus_Dis = 36;
        wall.Rotate_CD_Full = 1;
        return s;
    }

    /// <summary>A turn segment: its walls, the point where the new direction starts, an inactive
    /// shelter, and the chase platform and boss it brings.</summary>
    static GameObject Turn(string name, float pointX, float pointY, GameObject chase, GameObject boss, float shelterX, float shelterY,
        params (float x, float y, float w, float h)[] walls)
    {
        var t = Make(name, null, 1000, 1000);
        var bg = Make("BG", t);
        foreach (var w in walls) Solid(bg, "Wall", w.x, w.y, w.w, w.h, Wall);
        bg.SetActive(false);
        var turn = t.AddComponent<Spawn_Wall>();
        turn.Is_Turn = true;
        turn.BG_Dachi = new[] { bg };
        turn.Spawn_Point = Make("Spawn_Point", t, pointX, pointY).transform;
        turn.Chase_Platform = chase;
        turn.Boss = boss;
        turn.Far = Far;
        turn.Rotate_CD_Full = 1;
        turn.Shelter = Shelter();
        turn.Shelter.transform.SetParent(t.transform, false);
        turn.Shelter.transform.localPosition = new Vector3(shelterX, shelterY);
        turn.Shelter.SetActive(false);
        return Engine.MakePrefab(t);
    }

    /// <summary>Inactive child layouts of Ground boxes, named Name_0, Name_1 ...; ruins are background
    /// art with no boxes.</summary>
    static GameObject[] Layouts(GameObject parent, string name, int count, bool solid = true)
    {
        var layouts = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            var layout = layouts[i] = Make(name + "_" + i, parent);
            if (!solid) Look(layout);
            else
            {
                Solid(layout, "Ground", 0, 0, i < 3 ? 1.3f : 1.2f + 0.2f * (i % 5), 0.5f); // 0 to 2 stand by a wall, at x ±2.55
                if (i is 4 or 7) Solid(layout, "Ground", 0.8f, -0.6f, 0.8f, 0.5f);
            }
            layout.SetActive(false);
        }
        return layouts;
    }

    static GameObject Platform()
    {
        var p = Make("Platform", null, 1000, 1000);
        var spawn = p.AddComponent<Spawn_Platform>();
        spawn.Platform_Dachi = Layouts(p, "Layout", 9);
        Bouncer(spawn.Platform_Dachi[5], 0, 0.4f);
        Killer(spawn.Platform_Dachi[7], 0, 0.4f, false);
        spawn.Shelter_Dachi = new[] { Shelter(), Shelter() };
        foreach (var shelter in spawn.Shelter_Dachi) Engine.MakePrefab(shelter);
        spawn.Spawn_Point = Make("Spawn_Point", p, 0, -10).transform;
        spawn.Spawn_Point_U = Make("Spawn_Point_U", p, 0, 3.5f).transform;
        spawn.Far = 2 * Far; // footholds reach the top of an up shaft before the level turns right
        return p;
    }

    static GameObject Platform_R()
    {
        var p = Make("Platform_R", null, 1000, 1000);
        var spawn = p.AddComponent<Spawn_Platform_R>();
        spawn.Platform_Dachi = Layouts(p, "Layout", 10);
        spawn.Shelter_Dachi = new[] { Engine.MakePrefab(Shelter()) };
        spawn.Spawn_Point = Make("Spawn_Point", p, 10, 0).transform;
        spawn.Far = Far;
        return p;
    }

    static GameObject Ruins(string name)
    {
        var r = Make(name, null, 1000, 1000);
        var layouts = Layouts(r, "Ruin", 9, false);
        var point = Make("Spawn_Point", r, name == "Ruins" ? 0 : 10, name == "Ruins" ? -10 : 0).transform;
        if (name == "Ruins")
        {
            var ruins = r.AddComponent<Spawn_Ruins>();
            ruins.Platform_Dachi = layouts;
            ruins.Spawn_Point = point;
            ruins.Spawn_Point_U = Make("Spawn_Point_U", r, 0, 10).transform;
            ruins.Far = Far;
        }
        else
        {
            var ruins = r.AddComponent<Spawn_Ruins_R>();
            ruins.Platform_Dachi = layouts;
            ruins.Spawn_Point = point;
            ruins.Far = Far;
        }
        return r;
    }

    /// <summary>An enemy wave: three points across the way, the kinds each level draws from.</summary>
    static GameObject Wave()
    {
        var w = Make("Enermy", null, 1000, 1000);
        var spawn = w.AddComponent<Spawn_Enermy>();
        spawn.Enermy_Dachi_Name = Enermy_Kinds;
        spawn.Enermy_Dachi = new ObjectPool[Enermy_Kinds.Length];
        spawn.LevelEnermy_1 = new[] { 11, 6, 9, 3, 13 };
        spawn.LevelEnermy_2 = new[] { 0, 4, 5, 8, 14, 11 };
        spawn.LevelEnermy_3 = new[] { 1, 2, 7, 10, 12, 6 };
        spawn.LevelEnermy_4 = new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14 };
        spawn.Enermy_Point = new[] { Make("Enermy_Point", w, -2, 0).transform, Make("Enermy_Point", w, 0, 0).transform, Make("Enermy_Point", w, 2, 0).transform };
        spawn.Spawn_Point = Make("Spawn_Point", w, 0, -10).transform;
        spawn.Far = Far;
        return w;
    }

    static GameObject SunLight()
    {
        var s = Make("SunLight", null, 1000, 1000);
        var light = s.AddComponent<Level_SunLight>();
        var beam = Make("Beam", s);
        Look(beam);
        light.Son_Transform = beam.transform;
        light.Spawn_Point = new[] { Make("Spawn_Point_Down", s, 0, -10).transform, Make("Spawn_Point_Right", s, 10, 0).transform, Make("Spawn_Point_Up", s, 0, 10).transform };
        light.Far = Far;
        return s;
    }

    static GameObject Bouncer(GameObject parent, float x, float y)
    {
        var pad = Solid(parent, "Bouncing", x, y, 1.2f, 0.3f);
        pad.AddComponent<Bouncing>().Bounc_Force = 12;
        return pad;
    }

    /// <summary>A kill zone for enemies and gems: a trigger, or a solid piece.</summary>
    static GameObject Killer(GameObject parent, float x, float y, bool trigger)
    {
        var zone = Make(trigger ? "Acid" : "Spikes", parent, x, y);
        if (!trigger) zone.layer = Ground; // solid spikes are ground the player stands and jumps on
        Box(zone, 1.5f, 0.4f, trigger);
        Look(zone);
        if (trigger)
        {
            var kill = zone.AddComponent<Level_Trigger4Enermy>();
            kill.Kill_Enermy = kill.Kill_Gem = true;
        }
        else
        {
            var kill = zone.AddComponent<Level_Collider4Enermy>();
            kill.Kill_Enermy = kill.Kill_Gem = true;
        }
        return zone;
    }

    /// <summary>The start area: walls above the first segment, a bouncer, kill zones, a Level_Spawn and a
    /// Wall_Spawn.</summary>
    static void Props()
    {
        var start = Make("Start_Area");
        Solid(start, "Wall_L", -4, 10, Thick, 20, Wall); // the shaft is closed above the start
        Solid(start, "Wall_R", 4, 10, Thick, 20, Wall);
        Bouncer(start, -2.5f, -6);
        Killer(start, 2.45f, -14, true);
        Killer(start, -2.45f, -18, false);

        var crate = Make("Crate", null, 1000, 1000);
        Look(crate);
        crate.AddComponent<Destroy>();
        var breaks = new AnimatorController();
        breaks.State("Idle", 1f).Event(1f, "DIE");
        Anime(crate, breaks);
        Engine.MakePrefab(crate);

        var levelSpawn = Make("Level_Spawn", start, 0, -12).AddComponent<Level_Spawn>();
        levelSpawn.Spawn_Point = new[] { Make("Point", levelSpawn.gameObject, 0, 0), Make("Point", levelSpawn.gameObject, 0, -2), Make("Point", levelSpawn.gameObject, 0, -4) };
        var pools = new[] { "Simple", "ChaseEach", "RotatingWithS", "Walk" };
        for (int i = 0; i < 4; i++) levelSpawn.Spawn_Object[i] = GameObject.Find("SwimmingPool_Enermy_" + pools[i]).GetComponent<ObjectPool>().Object;
        levelSpawn.Spawn_Object[5] = levelSpawn.Spawn_Object[7] = crate;
        levelSpawn.Spawn_Object[6] = Engine.MakePrefab(Bouncer(null, 1000, 1000));
        levelSpawn.Spawn_Object[8] = Engine.MakePrefab(Killer(null, 1000, 1000, false));

        var wallSpawn = Make("Wall_Spawn", start, 0, -30).AddComponent<Wall_Spawn>();
        Make("Spawn_Wall", wallSpawn.gameObject, -1.5f, -2);
        wallSpawn.Wall = Engine.MakePrefab(Solid(null, "Wall", 1000, 1000, 2, 1, Wall)); // leaves room to fall past beside the ground pieces
        var grounds = new GameObject[4];
        for (int i = 0; i < 4; i++) grounds[i] = Engine.MakePrefab(Solid(null, "Ground_" + i, 1000, 1000, 0.6f + 0.3f * i, 0.4f));
        wallSpawn.Wall_Child_1 = GroundSpawn(wallSpawn.gameObject, -2, levelSpawn.Spawn_Object, grounds);
        wallSpawn.Wall_Child_2 = GroundSpawn(wallSpawn.gameObject, 2, levelSpawn.Spawn_Object, grounds);
    }

    static GameObject GroundSpawn(GameObject parent, float x, GameObject[] enermies, GameObject[] grounds)
    {
        var g = Make("Ground_Spawn", parent, x, 0);
        var spawn = g.AddComponent<Ground_Spawn>();
        for (int i = 0; i < 8; i++)
        {
            var point = Make("Point", g, 0, -1 - i).transform;
            point.localScale = new Vector3(x < 0 ? 1 : -1, 1, 1);
            spawn.Spawn_Ground.Add(point);
        }
        for (int i = 0; i < 3; i++) spawn.Spawn_Enermy.Add(Make("Enermy_Point", g, -x / 2, -2 - 2 * i).transform);
        spawn.Ground.AddRange(grounds);
        spawn.Enermy.AddRange(new[] { enermies[0], enermies[1] });
        return g;
    }
}
