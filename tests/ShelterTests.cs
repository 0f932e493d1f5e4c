using UnityEngine;
using Xunit;

/// <summary>The shelter's doors, shop and fire through scene 0: shelters from a platform segment's
/// prefab, placed clear of the shaft, the player moved to one's entrance door.</summary>
public class ShelterTests
{
    GameObject player, shelter, other;

    /// <summary>Scene 0 started, two shelters placed and the player moved to one's entrance door: the
    /// door takes the player in. The other shelter's fire and stand must not act.</summary>
    void Enter()
    {
        player = Game.Start();
        var prefab = GameObject.Find("SwimmingPool_Platform").GetComponent<ObjectPool>().Object.GetComponent<Spawn_Platform>().Shelter_Dachi[0];
        other = Object.Instantiate(prefab, new Vector3(-60, 0), Quaternion.identity); // another shelter, as a turn's and a segment's can be
        shelter = Object.Instantiate(prefab, new Vector3(-30, 0), Quaternion.identity);
        player.transform.position = Part("Entrance").position;
        Game.Run(2);
    }

    Transform Part(string name) => shelter.transform.FindChild(name) ?? shelter.transform.FindChild("Inside").FindChild(name);
    AudioSource Music => GameObject.Find("Main_Camera").GetComponent<AudioSource>();
    string State => player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).name;

    [Fact]
    public void The_doors_take_the_player_into_the_shelter_and_out_again()
    {
        Enter();
        Assert.Equal(Part("Spawn_Inside").position.x, player.transform.position.x, 2);
        Assert.InRange(player.transform.position.y - shelter.transform.position.y, -2, 2); // level with the door: an up shaft's pieces stay put
        Assert.True(Part("Shelter_Camera").gameObject.activeInHierarchy);
        Assert.False(Object.FindObjectOfType<Camera_Follow>().enabled);
        Assert.False(Music.isPlaying);
        Assert.True(shelter.GetComponent<AudioSource>().isPlaying);

        Game.Press("Right", 120); // across the room to the exit door
        Assert.InRange(player.transform.position.x - Part("Spawn_Outside").position.x, 0, 2);
        Assert.False(Part("Shelter_Camera").gameObject.activeInHierarchy);
        Assert.True(Object.FindObjectOfType<Camera_Follow>().enabled);
        Assert.True(Music.isPlaying);
        Assert.False(shelter.GetComponent<AudioSource>().isPlaying);
        Assert.False(Player_Control.MaKaSeTe);
    }

    [Fact]
    public void The_shop_sells_items_and_upgrades_for_gems()
    {
        Enter();
        var second = other.transform.FindChild("Inside");
        second.gameObject.SetActive(true); // the other shelter's stand opens before the purchases here
        Game.Run(1);
        second.gameObject.SetActive(false);
        var shop = Part("Shop").GetComponent<Event_System>();
        var text = shop.Des_Text;
        Game.Press("Right", 80); // to the stand
        Game.Run(10);
        Game.Press("Left", 1); // facing it
        shop.Is_Shop = true;
        shop.SellingItem = new[] { 5, 6, 0 };
        Player_Status.Gem_Have = 30;
        Player_Status.Player_HP = 1;

        Game.Press("Jump", 1);
        Assert.Equal("Full Potion 10S - heal fully", text.text);
        Game.Press("Right", 1);
        Assert.Equal("Heart Stone 10S - max HP +2", text.text);
        Game.Press("Jump", 1);
        Assert.Equal((1, 6, 20, 20, "sold out"), (Player_Status.Player_HP, Player_Status.Player_HP_Max, Player_Status.Gem_Have, shop.ItemPrice, text.text));
        Game.Press("Left", 1);
        Assert.Equal("Full Potion 20S - heal fully", text.text);
        Game.Press("Jump", 1);
        Assert.Equal((6, 0, 40), (Player_Status.Player_HP, Player_Status.Gem_Have, shop.ItemPrice));
        Game.Press("Right", 1);
        Assert.Equal("sold out", text.text);
        Game.Press("Right", 1);
        Assert.Equal("Quick Edge 40S - hits come twice as fast", text.text);
        Game.Press("Jump", 1); // 0 gems: nothing bought
        Assert.Equal((0, 40, false), (Player_Status.Gem_Have, shop.ItemPrice, Level_Manager.Selled_Item[0]));
        Assert.True(Level_Manager.Selled_Item[5] && Level_Manager.Selled_Item[6]);
        Game.Press("Right", 1);
        Assert.Equal("Leave", text.text);
        Game.Press("Jump", 1);
        Assert.False(shop.Shopping);
        Assert.True(Player_Control.ABLE);

        shop.Is_Shop = false; // the upgrade shop: HP, a charge, both, again and again
        Player_Status.Gem_Have = 90;
        Player_Status.Player_HP = 3;
        Game.Press("Jump", 1);
        Assert.Equal("HP +1\n10S", text.text);
        Game.Press("Jump", 1);
        Game.Press("Jump", 1);
        Game.Press("Right", 1);
        Game.Press("Jump", 1);
        Game.Press("Jump", 1);
        Game.Press("Right", 1);
        Assert.Equal("HP +1 and Charge +1\n30S", text.text);
        Game.Press("Jump", 1);
        Assert.Equal((6, 7, 0), (Player_Status.Player_HP, Player_Control.Bullet_Max, Player_Status.Gem_Have));
        Game.Press("Jump", 1);
        Assert.Equal((7, 0), (Player_Control.Bullet_Max, Player_Status.Gem_Have));

        // the other stand sells item 0: the record keeps the items sold here too
        var stand = second.FindChild("Shop").GetComponent<Event_System>();
        second.gameObject.SetActive(true);
        stand.Is_Shop = true;
        stand.SellingItem = new[] { 0, 1, 2 };
        Player_Status.Gem_Have = 10;
        stand.SendMessage("Shop");
        stand.SendMessage("Shop");
        Assert.True(Level_Manager.Selled_Item[0] && Level_Manager.Selled_Item[5] && Level_Manager.Selled_Item[6]);
    }

    [Fact]
    public void Resting_at_the_fire_heals_once_and_tells_the_story()
    {
        Enter();
        var story = Part("Shelter_Camera").FindChild("Story");
        Player_Status.Player_HP = 1;
        Game.Press("Right", 30); // to the fire
        Game.Run(2);
        Game.Press("Left", 1); // facing the stand across the room: Jump opens nothing
        Game.Press("Jump", 1);
        Assert.Equal(("Idle", false), (State, Part("Shop").GetComponent<Event_System>().Shopping));
        Game.Press("Right", 1); // facing the fire
        Game.Press("Jump", 1);
        Assert.Equal(("Rest", false, 3, false), (State, Player_Control.ABLE, Player_Status.Player_HP, Part("Shop").GetComponent<Event_System>().Shopping));
        Assert.True(story.FindChild("Story_1_1").gameObject.activeSelf);
        Game.Press("Jump", 1);
        Assert.True(story.FindChild("Story_1_2").gameObject.activeSelf);
        Assert.False(story.FindChild("Story_1_1").gameObject.activeSelf);
        Game.Press("Jump", 1); // the END line: stand up
        Assert.Equal("StandUp", State);
        Game.Run(30);
        Assert.Equal(("Idle", true), (State, Player_Control.ABLE));
        Game.Press("Jump", 1); // a second rest heals no more
        Assert.Equal(("Rest", 3), (State, Player_Status.Player_HP));
    }
}
