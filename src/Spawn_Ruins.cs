/*
 * Runs a pooled segment that shows one ruin from Platform_Dachi beside the path and chains the
 * next segment in vertical levels. Draw runs from Awake and on reuse, and picks an index other
 * than the static Mark shared by all ruin segments. Update requests one successor when the player
 * comes within Far, in directions 0 and 2 only. When the player is more than twice Far past, it
 * hides and forgets the ruin and returns itself to SwimmingPool_Ruins.
 */
using UnityEngine;

public class Spawn_Ruins : MonoBehaviour
{

    ObjectPool Pool;
    public GameObject[] Platform_Dachi;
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
        Pool = GameObject.Find("SwimmingPool_Ruins").GetComponent<ObjectPool>();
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

        if (Distance > -Far && !Run_Once)
        {
            if (Level_Manager.Level_Direction == 0 || Level_Manager.Level_Direction == 2)
            {
                if (Level_Manager.Level_Direction == 0)
                {
                    Selected_SpawnPoint = Spawn_Point;
                }
                else
                {
                    Selected_SpawnPoint = Spawn_Point_U;
                }
                Pool.GetOne(Selected_SpawnPoint.position, Quaternion.identity, Vector3.one);
                Run_Once = true;
            }
        }

        if (Distance > Far * 2)
        {
            Run_Once = false;
            if (Platform != null)
            {
                // The ruin is moved to the origin before it is hidden, so it stays there until a
                // later Draw places it again.
                Platform_Transform.position = new Vector3(0, 0, 0);
                Platform.SetActive(false);
            }
            Platform_Transform = null;
            Platform = null;
            Pool.PutBack(gameObject);
        }
    }

    void Draw()
    {
        // Platform_Dachi needs nine entries, since indices run from 0 to 8.
        Fortune = Random.Range(0, 9);
        while (Fortune == Mark)
        {
            Fortune = Random.Range(0, 9);
        }
        Platform = Platform_Dachi[Fortune];
        Platform.SetActive(true);
        Platform_Transform = Platform.transform;

        if (Random.Range(0, 2) == 0)
        {
            Pos_x = -3f;
        }
        else
        {
            Pos_x = 3f;
        }
        
        // Range(2f, 2f) always gives 2, so each ruin sits 2 above the segment and 3 to one side.
        Platform_Transform.position = My_Transform.position + new Vector3(Pos_x, Random.Range(2f, 2f), 0);

        // This keeps the size and sets only the sign. With Pos_x at 3 and an x scale of 1.5, the
        // result is -1.5; z is reset to 1.
        Platform_Transform.localScale = new Vector3(-1 * Mathf.Sign(Pos_x) * Mathf.Abs(Platform_Transform.localScale.x), Platform_Transform.localScale.y, 1);

        Mark = Fortune;
    }
}
