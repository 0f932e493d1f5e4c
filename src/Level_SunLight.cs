/*
 * Drives a pooled sunlight beam that spawns the next beam ahead of the player and returns itself
 * to the pool once it is left behind. Distance is measured along the current Level_Direction, so
 * it grows as the player moves past the beam. Run_Once stops a beam from requesting more than one
 * successor until it is put back.
 */
using UnityEngine;

public class Level_SunLight : MonoBehaviour {

    Transform My_Transform;
    public Transform Son_Transform;
    Transform Player_Transform;
    public Transform[] Spawn_Point;

    ObjectPool Pool;

    public float Distance;
    public float Far;

    public bool Run_Once;
    public bool Is_H;

	// Use this for initialization
	void Start () {
        My_Transform = transform;
        Player_Transform = FindObjectOfType<Player_Control>().transform;
        Pool = GameObject.Find("SwimmingPool_SunLight").GetComponent<ObjectPool>();
        Draw();
	}
	
	// Update is called once per frame
	void Update () {
        if (Level_Manager.Level_Direction == 0)
        {
            // In direction 0 the player is below the beam once past it, which gives a positive
            // Distance. A direction value outside 0 to 2 keeps the last Distance.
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

        // Only beams whose Is_H matches the axis spawn a successor: vertical beams in directions 0
        // and 2, horizontal beams in direction 1.
        if(((Level_Manager.Level_Direction == 0 || Level_Manager.Level_Direction == 2) && !Is_H
            || Level_Manager.Level_Direction == 1 && Is_H))
         {
             if (Distance > -Far && !Run_Once)
             {
                 
                 GET();
                 
             }
        }

        if (Distance > Far * 2)
        {
            PUT();
        }
	}


    public void Draw()
    {
        Son_Transform.localPosition = new Vector3(Random.Range(-3f, 0f), 0, -2);
        Son_Transform.localScale = new Vector3(Random.Range(1f, 5f), 7, 1);

        // The z scale acts as an orientation flag, copied to the next beam through GetOne's scale
        // argument. It is read from transform, since the pool's first Draw comes before Start.
        if (transform.localScale.z == 1)
            Is_H = true;
        else
            Is_H = false;
    }
    void GET()
    {
        Run_Once = true;

        float Random_Generated = Random.Range(0f, 3f);
        Vector3 Position_to_Move = new Vector3
            (
                Level_Manager.Level_Direction == 1 ? Random_Generated : 0,
                Level_Manager.Level_Direction == 0 || Level_Manager.Level_Direction == 2 ? Random_Generated : 0,
                0
            );
        // Spawn_Point is indexed by Level_Direction, so it needs an entry for each direction in
        // use. The new beam takes this beam's scale, and with it the orientation flag.
        Pool.GetOne(Spawn_Point[Level_Manager.Level_Direction].position + Position_to_Move, Quaternion.identity, My_Transform.localScale);

    }
    void PUT()
    {
        Run_Once = false;
        Pool.PutBack(gameObject);
    }
}
