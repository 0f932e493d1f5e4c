/*
 * Runs a pooled segment of a vertical level that carries either a shelter or one platform from
 * Platform_Dachi. Draw runs from Awake and on each reuse. It puts a shelter in the segment whose
 * turn matches Spawn_Wall.Shelter_SpawnPos, and otherwise picks a platform for going down or up.
 * Update requests one successor from SwimmingPool_Platform when the player comes within Far. When
 * the player is more than twice Far past, it hides the platform, destroys the shelter and returns
 * itself. The static Mark holds the last platform index across all segments, so two picks in a row
 * never match.
 */
using UnityEngine;

public class Spawn_Platform : MonoBehaviour {

    ObjectPool Pool;
    public GameObject[] Platform_Dachi;
    public GameObject[] Shelter_Dachi;//Yoyu
    public GameObject Save_Shelter;//Yoyu
    public GameObject Platform;
    Transform My_Transform;
    Transform Player_Transform;
    public Transform Spawn_Point;
    public Transform Spawn_Point_U;
    Transform Selected_SpawnPoint;
    Transform Platform_Transform;
    public static int Mark;

    public bool Run_Once;
    float Pos_x;

    public float Distance;
    public float Far;
    public int Fortune = 48763;

    void Awake()
    {
        Run_Once = false;
        Pool = GameObject.Find("SwimmingPool_Platform").GetComponent<ObjectPool>();
        My_Transform = transform;
        Player_Transform = GameObject.Find("Player").transform;
        Draw();
    }

    // Update is called once per frame
    void Update()
    {
        if (Level_Manager.Level_Direction == 0)
        {
            Distance = My_Transform.position.y - Player_Transform.position.y;
        }
        else if (Level_Manager.Level_Direction == 1)
        {
            Distance = Player_Transform.position.x - My_Transform.position.x;
        }
        else if (Level_Manager.Level_Direction == 2)
        {
            Distance = Player_Transform.position.y - My_Transform.position.y;
        }

        // Going down uses Spawn_Point. Going up, and direction 1, use Spawn_Point_U.
        if (Level_Manager.Level_Direction == 0)
        {
            Selected_SpawnPoint = Spawn_Point;
        }
        else
        {
            Selected_SpawnPoint = Spawn_Point_U;
        }

        if (Distance > -Far && !Run_Once)
        {
            // In direction 1 this script requests no successor.
            if (Level_Manager.Level_Direction == 0 || Level_Manager.Level_Direction == 2)
            {
                
                if(Level_Manager.BossBattle)
                {
                    // With an unscaled, unrotated parent, subtracting 0.6 of the local offset
                    // leaves 0.4 of the step. For example, a local offset of (0, -10) puts the
                    // next segment 4 units away instead of 10.
                    Pool.GetOne(Selected_SpawnPoint.position - Selected_SpawnPoint.localPosition * 0.6f, Quaternion.identity, Vector3.one);
                }
                else if (Save_Shelter != null)
                {
                    if (Level_Manager.Level_Direction == 0)
                    {
                        // After a shelter, the next segment is pushed 1.2 times further (1.3 when
                        // going up), leaving room for it.
                        Pool.GetOne(Selected_SpawnPoint.position + Selected_SpawnPoint.localPosition * 1.2f, Quaternion.identity, Vector3.one);
                    }
                    else
                    {
                        Pool.GetOne(Selected_SpawnPoint.position + Selected_SpawnPoint.localPosition * 1.3f, Quaternion.identity, Vector3.one);
                    }
                }
                else
                {
                    Pool.GetOne(Selected_SpawnPoint.position, Quaternion.identity, Vector3.one);
                }
                Run_Once = true;
            }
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
                // Destroy takes effect at the end of the frame. After that, Save_Shelter compares
                // equal to null under Unity's equality, which lets the next Draw pick a platform.
                Destroy(Save_Shelter);
            }
            
            Pool.PutBack(gameObject);
        }
    }

    void Draw()
    {
        // Shelter_RunOnce limits the shelter to the first segment drawn at the matching progress.
        if (Spawn_Wall.Shelter_SpawnPos == Level_Manager.Level_Progress && !Spawn_Wall.Shelter_RunOnce)
        {
            Spawn_Shelter();
            Spawn_Wall.Shelter_RunOnce = true;
        }


        // A segment with a shelter gets no platform, and direction 1 draws none.
        if (Save_Shelter == null)
        {
            if (Level_Manager.Level_Direction == 0)
                Draw_Down();
            else if (Level_Manager.Level_Direction == 2)
                Draw_Up();
        }
    }
    void Draw_Down()
    {
        // Fortune keeps this segment's last pick, so after a side platform (0 to 2) the next draw
        // of the same segment takes the centre branch. The starting value lies outside 0 to 2, so
        // the first draw has a two-in-three chance of a side platform.
        if (Random.Range(0, 3) != 0 && Fortune != 0 && Fortune != 1 && Fortune != 2)
        {
            Fortune = Random.Range(0, 3);
            while (Fortune == Mark)
            {
                Fortune = Random.Range(0, 3);
            }
            Platform = Platform_Dachi[Fortune];
            Platform.SetActive(true);
            Platform_Transform = Platform.transform;

            if(Random.Range(0, 2) == 0)
            {
                Pos_x = -2.55f;
            }
            else
            {
                Pos_x = 2.55f;
            }
            if (!Level_Manager.BossBattle)
                Platform_Transform.position = My_Transform.position + new Vector3(Pos_x, Level_Manager.Level_Direction == 0 ? Random.Range(-2f, 1f) : 0, 0);
            else
                Platform_Transform.position = My_Transform.position + new Vector3(Pos_x, 0, 0);

            // A platform at +2.55 gets an x scale of -1, and one at -2.55 gets +1.
            Platform_Transform.localScale = new Vector3(-1 * Mathf.Sign(Pos_x), 1, 1);
        }
        else
        {
            // Centre platforms use indices 3 to 8, so Platform_Dachi needs nine entries.
            Fortune = Random.Range(3, 9);
            while (Fortune == Mark)
            {
                Fortune = Random.Range(3, 9);
            }
            Platform_Dachi[Fortune].SetActive(true);

            Platform = Platform_Dachi[Fortune];
            Platform_Transform = Platform.transform;

            Pos_x = 2f;

            // Range(0.5f, 0.5f) always returns 0.5.
            if (!Level_Manager.BossBattle)
                Platform_Transform.position = My_Transform.position + new Vector3(Random.Range(-Pos_x, Pos_x), Level_Manager.Level_Direction == 0 ? Random.Range(0.5f, 0.5f) : 0, 0);
            else
                Platform_Transform.position = My_Transform.position + new Vector3(Random.Range(-Pos_x, Pos_x), 0, 0);
        }
        Mark = Fortune;
    }
    void Draw_Up()
    {
        Fortune = Random.Range(4, 9);
        while (Fortune == Mark)
        {
            Fortune = Random.Range(4, 9);
        }
        Platform_Dachi[Fortune].SetActive(true);

        Platform = Platform_Dachi[Fortune];
        Platform_Transform = Platform.transform;

        Pos_x = 2f;
        float Offset_X = Random.Range(-Pos_x, Pos_x);
        // Offsets whose size is between 1.6 and 1.65 are rejected and rolled again.
        while(Mathf.Abs(Offset_X) > 1.6f && Mathf.Abs(Offset_X) < 1.65f)
        {
            Offset_X = Random.Range(-Pos_x, Pos_x);
        }

        Platform_Transform.position = My_Transform.position + new Vector3(Offset_X, 0, 0);
        Mark = Fortune;
    }
    void Spawn_Shelter()
    {
        if (Level_Manager.Level_Direction == 0)
        {
            Selected_SpawnPoint = Spawn_Point;
        }
        else
        {
            Selected_SpawnPoint = Spawn_Point_U;
        }

        // One of the first two shelter prefabs is chosen. Going up, it is placed 1.3 lower.
        Save_Shelter = Instantiate(Shelter_Dachi[Random.Range(0, 2)], Selected_SpawnPoint.position + new Vector3(0, Level_Manager.Level_Direction == 2 ? -1.3f : 0, 0), Quaternion.identity);
    }
}
