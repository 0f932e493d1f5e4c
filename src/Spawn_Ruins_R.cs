/*
 * Runs a pooled ruins segment for rightward stretches. On Awake it shows one of its platform
 * variants, and each frame it measures how far the player is past it. In direction 1 it pulls the
 * next ruins piece from its own pool at Spawn_Point once the player is within 1.5 × Far. Beyond 2
 * × Far it hides its platform, moves it to the origin and returns itself to the pool.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Spawn_Ruins_R : MonoBehaviour
{
    private ObjectPool Pool;
    public GameObject[] Platform_Dachi;
    private GameObject Platform;
    private Transform My_Transform;
    private Transform Player_Transform;
    public Transform Spawn_Point;
    private Transform Platform_Transform;
    public static int Mark;
    public bool Run_Once;
    public int Fortune = 48763;
    private float Pos_y;
    public float Distance;
    public float Far;

    private void Awake()
    {
        Run_Once = false;
        Pool = GameObject.Find("SwimmingPool_Ruins_R").GetComponent<ObjectPool>();
        My_Transform = transform;
        Player_Transform = GameObject.Find("Player").transform;
        Spawn_Point = Spawn_Point.transform;
        Draw();
    }

    // Update is called once per frame
    private void Update()
    {
        if (Level_Manager.Level_Direction == 0)
        {
            Distance = My_Transform.position.y - Player_Transform.position.y;
        }

        if (Level_Manager.Level_Direction == 1)
        {
            Distance = Player_Transform.position.x - My_Transform.position.x;
        }

        // Run_Once limits the chained spawn to one per activation. It is cleared only when the
        // segment goes back to the pool.
        if (Distance > -Far * 1.5f && !Run_Once && Level_Manager.Level_Direction == 1)
        {
            Pool.GetOne(Spawn_Point.position, Quaternion.identity, Vector3.one);
            Run_Once = true;
        }
        if (Distance > Far * 2f)
        {
            Run_Once = false;
            if (Platform != null)
            {
                Platform_Transform.position = new Vector3(0, 0, 0);
                Platform.SetActive(false);
            }


            Platform_Transform = null;
            Platform = null;
            Pool.PutBack(gameObject);
        }
    }

    private void Draw()
    {
        // Integer Random.Range(0, 9) yields 0 to 8, and this value overwrites the field's initial
        // Fortune. Rerolling while the result equals the static Mark stops two consecutive draws
        // from picking the same variant.
        Fortune = UnityEngine.Random.Range(0, 9);
        while (Fortune == Mark)
        {
            Fortune = UnityEngine.Random.Range(0, 9);
        }
        Platform = Platform_Dachi[Fortune];
        Platform.SetActive(true);
        Platform_Transform = Platform.transform;
        // Both Random.Range bounds are 2, so the platform sits 2 units to the right of this
        // segment.
        Platform_Transform.position = My_Transform.position + new Vector3(UnityEngine.Random.Range(2f, 2f), 0f, 0f);
        // Random.Range(0, 2) returns 0 or 1. A 0 mirrors the platform with a negative x scale, a 1
        // keeps it positive, and the z scale is forced to 1.
        Platform_Transform.localScale = new Vector3(Mathf.Abs(Platform_Transform.localScale.x) * (UnityEngine.Random.Range(0, 2) != 1 ? -1 : 1), Platform_Transform.localScale.y, 1);
        Mark = Fortune;
    }
}
