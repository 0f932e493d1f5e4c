// Scene 0's shelter prefab: an entrance door in the level, and far off (Room) the room it leads to,
// with its floor, exit door, shelter camera (Story and Shop), a fire and a shop stand.
using UnityEngine;

public static partial class Scene0
{
    static readonly Vector3 Room = new Vector3(-300, 0);

    static readonly string[] ItemNamae = { "Quick Edge", "Spin Boots", "Gem Magnet", "Long Guard", "Turn Salve", "Full Potion", "Heart Stone", "Burst Corpse" };
    static readonly string[] ItemDes =
    {
        " - hits come twice as fast", " - every jump from the ground spins", " - gems fly in from farther",
        " - invincibility lasts longer", " - heal 1 at each level turn", " - heal fully", " - max HP +2",
        " - corpses burst into hits",
    };

    static GameObject Shelter()
    {
        var s = Make("Shelter", null, 1000, 1000);
        var music = Sound(s, "Shelter_Theme", 30);
        // What the doors switch on and off: the camera, the fire and the stand.
        var inside = Make("Inside", s, Room.x, Room.y);
        var cam = Make("Shelter_Camera", inside);
        var shelterCamera = cam.AddComponent<Shelter_Camera>();
        shelterCamera.LimitX_1 = -3;
        shelterCamera.LimitX_2 = 3;
        shelterCamera.ChangeRot = true;
        shelterCamera.Story = Make("Story", cam).transform;
        shelterCamera.Shop = Make("Shop", cam).transform;

        var enter = Door(s, "Entrance", 0, 0, 2, 1.5f, inside, true);
        enter.Spawn = Make("Spawn_Inside", s, Room.x - 5, Room.y - 1).transform;
        var exit = Door(s, "Exit", Room.x + 6, Room.y - 1, 1, 2, inside, false);
        exit.Spawn = Make("Spawn_Outside", s, 2.5f, 0).transform;
        Solid(s, "Ledge", 2.45f, -2.05f, 1.5f, 0.5f); // under the spot the exit leads back to, low enough that stepping off it misses the door

        Solid(s, "Floor", Room.x, Room.y - 2, 14, 1);
        Solid(s, "Wall_L", Room.x - 7, Room.y + 1, 1, 7, Wall);
        Solid(s, "Wall_R", Room.x + 7, Room.y + 1, 1, 7, Wall);
        var zone = Make("Trigger4Player", s, Room.x, Room.y);
        Box(zone, 13, 6, true);
        zone.AddComponent<Trigger4Player>().My_AS = music;

        Fire(Event(inside, "Fire", -2), shelterCamera.Story.gameObject);
        Shop(Event(inside, "Shop", 3), shelterCamera.Shop.gameObject);
        inside.SetActive(false);
        return s;
    }

    static Level_EnterShelter Door(GameObject shelter, string name, float x, float y, float w, float h, GameObject inside, bool enter)
    {
        var door = Make(name, shelter, x, y);
        Box(door, w, h, true);
        Look(door);
        var shelterDoor = door.AddComponent<Level_EnterShelter>();
        shelterDoor.Enter_or_Exit = enter;
        shelterDoor.Shelter_Camera = inside;
        shelterDoor.My_AS = Sound(door, "Door");
        return shelterDoor;
    }

    /// <summary>An Event_System spot, facing right: its trigger, prompt, colliders and the walls that
    /// hold the player still.</summary>
    static Event_System Event(GameObject inside, string name, float x)
    {
        var spot = Make(name, inside, x, -1);
        Box(spot, 1.5f, 1, true);
        Look(spot).enabled = false;
        var e = spot.AddComponent<Event_System>();
        e.Event_Object = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            e.Event_Object[i] = Make(i == 0 ? "Fire_Collider" : "Shop_Collider", spot);
            Box(e.Event_Object[i], 1, 1, true);
            e.Event_Object[i].SetActive(false);
        }
        e.Collider4Player = Make("Collider4Player", spot);
        Solid(e.Collider4Player, "Hold_L", -1.2f, 0.5f, 0.3f, 2, Wall); // outside the trigger, so they push the player toward its middle
        Solid(e.Collider4Player, "Hold_R", 1.2f, 0.5f, 0.3f, 2, Wall);
        e.Collider4Player.SetActive(false);
        e.Selled = new bool[8];
        return e;
    }

    static void Fire(Event_System e, GameObject story)
    {
        e.Is_Fire = true;
        e.Buroka_Fire = Look(Make("Buroka_Fire", e.gameObject));
        e.DsSword = Look(Make("DsSword", e.gameObject));
        e.Buroka_Fire.enabled = e.DsSword.enabled = false;
        var c = new AnimatorController();
        c.State("Hidden");
        var lines = new[]
        {
            ("Story_1_1", "The fire is warm. You sit and rest a while."),
            ("Story_1_2", "Far below, something old is waking."),
            ("Story_2_1", "Another fire. The shaft keeps turning."),
            ("Story_2_2", "Whatever waits at the bottom knows you are coming."),
        };
        foreach (var (state, line) in lines)
        {
            c.State(state, tag: state.EndsWith("_2") ? "END" : null, activates: state);
            Make(state, story).AddComponent<TextMesh>().text = line;
            story.transform.FindChild(state).gameObject.SetActive(false);
        }
        c.When("Story_1_1", "Story_1_2", ("Next", 't', true), ("Progress", '<', 2));
        c.When("Story_1_1", "Story_2_1", ("Next", 't', true), ("Progress", '>', 1));
        c.Trigger("Story_2_1", "Story_2_2", "Next");
        e.Story_ANIME = Anime(story, c);
    }

    static void Shop(Event_System e, GameObject shop)
    {
        // The stand faces left, the fire right: a spot acts on Jump while the player stands in its
        // trigger facing it.
        e.transform.localScale = new Vector3(-1, 1, 1);
        e.Buroka_Shop = Look(Make("Buroka_Shop", e.gameObject));
        e.Buroka_Shop.enabled = false;
        var c = new AnimatorController();
        c.State("Idle").Behaviour(new PlayerSM_ShopIdle());
        for (int i = 0; i < 4; i++)
        {
            c.State("Select_" + i).Behaviour(new PlayerSM_Rest()); // the open shop holds control: Left/Right only move the cursor
            for (int j = 0; j < 4; j++) if (i != j) c.When("Select_" + i, "Select_" + j, ("Which", '=', j));
        }
        e.Shop_ANIME = Anime(shop, c);
        e.Shop_Trigger = Anime(Make("Shop_Trigger", e.gameObject), Once("Buy"));
        ((AnimatorController)e.Shop_Trigger.runtimeAnimatorController).Trigger("Idle", "Buy", "Buy");
        e.Des_Text = Make("Des_Text", shop).AddComponent<TextMesh>();
        e.ANIME_Sprite = new SpriteRenderer[3];
        for (int i = 0; i < 3; i++) e.ANIME_Sprite[i] = Look(Make("Item_" + i, shop, i - 1, 0));
        e.ItemNamae = ItemNamae;
        e.ItemDes = ItemDes;
        e.ItemSprite = new Sprite[8];
        for (int i = 0; i < 8; i++) e.ItemSprite[i] = new Sprite(ItemNamae[i]);
        e.ItemPrice = 10;
        e.UgNamae = new[] { "HP +1", "Charge +1", "HP +1 and Charge +1" };
        e.UgPrice = new[] { 10, 20, 30 };
        e.UgSprite = new Sprite[3];
        for (int i = 0; i < 3; i++) e.UgSprite[i] = new Sprite(e.UgNamae[i]);
    }
}
