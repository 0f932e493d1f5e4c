/*
 * When a spawner starts, it rolls once for each of three Spawn_Point entries and may place an
 * enemy (Spawn_Object 0 to 3) or an item (5 to 8) near that point. Save_RND is static, so the last
 * item pick is shared by all spawners and steers later picks away from repeats.
 */
using UnityEngine;

public class Level_Spawn : MonoBehaviour {

    public GameObject[] Spawn_Point;
    public GameObject[] Spawn_Object = new GameObject[19];
	// Use this for initialization
    static int Save_RND;

	void Start () 
    {  
        for (int i = 0; i < 3; i++)
        {
            // While Save_RND equals 48763, no point spawns anything.
            if (Save_RND != 48763)
            {
                // The integer maximum of Range is exclusive, so each point spawns with a chance of
                // 10 in 11.
                if (Random.Range(0, 11) != 1)
                {
                    int Generator;

                    if (Random.Range(0, 2) == 1)//Enermy = 1
                    {
                        do
                        {
                            // Save_RND starts at 0, so until an item has spawned, enemy index 0 is
                            // excluded here.
                            Generator = Random.Range(0, 4);
                        } while (Generator == Save_RND);

                        // Index 3 gets a random x offset. The others sit 2.814 to the left or
                        // right, and those on the right get an x scale of -1.
                        if (Generator == 3)
                        {
                            Instantiate(Spawn_Object[Generator], Spawn_Point[i].transform.position + new Vector3(Random.Range(-2f, 2f), 0), Quaternion.identity);
                        }
                        else
                        {
                            float Set_X = -2.814f;
                            if (Random.Range(0, 2) == 1)
                                Set_X *= -1;

                            GameObject Obj_Spawn = Instantiate(Spawn_Object[Generator], Spawn_Point[i].transform.position + new Vector3(Set_X, 0), Quaternion.identity);

                            if (Set_X > 1)
                                Obj_Spawn.transform.localScale = new Vector3(-1, 1, 1);

                            if (Save_RND == 2)
                                Save_RND = 48763;
                        }
                    }
                    else
                    {
                        do
                        {
                            Generator = Random.Range(5, 9);
                        } while (Generator == Save_RND);

                        Instantiate(Spawn_Object[Generator], Spawn_Point[i].transform.position + new Vector3(Random.Range(-2f, 2f), 0), Quaternion.identity);
                        Save_RND = Generator;
                    }
                }
            }
        }
	}
}
