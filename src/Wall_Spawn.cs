/*
 * Starts ground spawning on its two child walls. It instantiates one new Wall at its Spawn_Wall
 * child once the player is below a point 5 units above it, and it removes itself a second after
 * the player is 20 units below.
 */
using UnityEngine;

public class Wall_Spawn : MonoBehaviour
{
    private GameObject Player;

    private Transform Spawn_Wall;

    public GameObject Wall;
    public GameObject Wall_Child_1;
    public GameObject Wall_Child_2;
    public bool Run_Once;

    // Use this for initialization
    private void Start()
    {
        // Found by child name, so the prefab needs a child named exactly Spawn_Wall.
        Spawn_Wall = transform.FindChild("Spawn_Wall");
        Player = FindObjectOfType<Player_Control>().gameObject;
        Wall_Child_1.GetComponent<Ground_Spawn>().SPAWN_GROUND();
        Wall_Child_2.GetComponent<Ground_Spawn>().SPAWN_GROUND();
    }

    // Update is called once per frame
    private void Update()
    {
        if (Player.transform.position.y < transform.position.y + 5f && !Run_Once)
        {
            GameObject New_Wall = Instantiate(Wall, Spawn_Wall.position, Quaternion.identity);
            New_Wall.name = "Wall";
            Run_Once = true;
        }

        if (Player.transform.position.y < transform.position.y - 20f)
        {
            // Invoke is scheduled again on every frame this condition holds, and the first call to
            // fire destroys the object.
            Invoke("DIE", 1f);
        }
    }

    private void DIE()
    {
        Destroy(gameObject);
    }
}
