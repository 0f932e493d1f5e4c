/*
 * Counterpart of Spawn_Platform for a horizontal level (direction 1), drawing from
 * SwimmingPool_Platform_R. Draw fills the segment with a shelter, with nothing, or with one
 * platform, and keeps its own static Mark so consecutive platform picks differ. Update requests a
 * successor earlier than the vertical version, at 1.5 times Far, and recycles the segment the same
 * way.
 */
using UnityEngine;

public class Spawn_Platform_R : MonoBehaviour
{

    ObjectPool Pool;
    public GameObject[] Platform_Dachi;
    public GameObject[] Shelter_Dachi;//Yoyu
    public GameObject Save_Shelter;//Yoyu
    public GameObject Platform;
    Transform My_Transform;
    Transform Player_Transform;
    public Transform Spawn_Point;
    Transform Platform_Transform;
    public static int Mark;

    public bool Run_Once;
    float Pos_y;

    public float Distance;
    public float Far;
    public int Fortune = 48763;

    void Awake()
    {
        Run_Once = false;
        Pool = GameObject.Find("SwimmingPool_Platform_R").GetComponent<ObjectPool>();
        My_Transform = transform;
        Player_Transform = GameObject.Find("Player").transform;
        Spawn_Point = Spawn_Point.transform;
        Draw();
    }

    // Update is called once per frame
    void Update()
    {
        if (Level_Manager.Level_Direction == 0)
        {
            Distance = My_Transform.position.y - Player_Transform.position.y;
        }
        if (Level_Manager.Level_Direction == 1)
        {
            Distance = Player_Transform.position.x - My_Transform.position.x;
        }
        if (Level_Manager.Level_Direction == 2)
        {
            // Distance is always computed but only used to spawn in direction 1; the recycle check
            // still uses it in the other directions. Going up, it grows as the player climbs past.
            Distance = Player_Transform.position.y - My_Transform.position.y;
        }

        // With Far at 10, a successor is requested once Distance exceeds -15.
        if (Distance > -Far * 1.5f && !Run_Once && Level_Manager.Level_Direction == 1)
        {
            if (Save_Shelter != null)
            {
                // After a shelter, the successor is pushed further along by 1.3 times the spawn
                // point's local x.
                Pool.GetOne(new Vector3(Spawn_Point.position.x + Spawn_Point.localPosition.x * 1.3f, Spawn_Point.position.y, Spawn_Point.position.z), Quaternion.identity, Vector3.one);
            }
            else
            {
                Pool.GetOne(Spawn_Point.position, Quaternion.identity, Vector3.one);
            }
            Run_Once = true;
        }

        if (Distance > Far * 2)
        {
            Run_Once = false;
            if (Platform != null)
            {
                Platform.SetActive(false);
            }
            if (Save_Shelter != null)
            {
                Destroy(Save_Shelter);
            }

            Pool.PutBack(gameObject);
        }
    }

    void Draw()
    {
        if (Spawn_Wall.Shelter_SpawnPos == Level_Manager.Level_Progress && !Spawn_Wall.Shelter_RunOnce)
        {
            Spawn_Shelter();
            Spawn_Wall.Shelter_RunOnce = true;
            // Returning here leaves a shelter segment without a platform and leaves Mark
            // unchanged.
            return;
        }

        // One draw in fifteen leaves the segment empty.
        if (Random.Range(0, 15) == 0)
        {
            return;
        }

        if (Random.Range(0, 2) == 0)
        {
            Fortune = Random.Range(0, 5);
            while (Fortune == Mark)
            {
                Fortune = Random.Range(0, 5);
            }
            Platform = Platform_Dachi[Fortune];
            Platform.SetActive(true);
            Platform_Transform = Platform.transform;

            // Indices 3 and 4 sit 2.7 above the segment; indices 0 to 2 sit 2.7 below it.
            if (Fortune == 3 || Fortune == 4)
            {
                Pos_y = 2.7f;
            }
            else
            {
                Pos_y = -2.7f;
            }
            Platform_Transform.position = My_Transform.position + new Vector3(Random.Range(-2f, 2f), Pos_y, 0);
        }
        else
        {
            // Indices 5 to 9 sit up to 2 ahead and within 1 vertically, so Platform_Dachi needs
            // ten entries.
            Fortune = Random.Range(5, 10);
            while (Fortune == Mark)
            {
                Fortune = Random.Range(5, 10);
            }
            Platform_Dachi[Fortune].SetActive(true);

            Platform = Platform_Dachi[Fortune];
            Platform_Transform = Platform.transform;

            Pos_y = 1f;

            Platform_Transform.position = My_Transform.position + new Vector3(Random.Range(0f, 2f), Random.Range(-Pos_y, Pos_y), 0);
        }
        Mark = Fortune;
    }
    void Spawn_Shelter()
    {
        // The shelter is placed 2.7 below the spawn point, level with the lower platforms.
        Save_Shelter = Instantiate(Shelter_Dachi[0], Spawn_Point.position + new Vector3(0, -2.7f, 0), Quaternion.identity);
    }
}
