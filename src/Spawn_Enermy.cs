/*
 * Acts as a pooled level segment that scatters enemies on reuse and keeps the chain of segments
 * going ahead of the player. Each frame, Update measures Distance along Level_Direction and
 * requests one successor from SwimmingPool_Enermy once within Far. It returns the segment to the
 * pool when it is more than twice Far past or when Level_Change is 2. Draw picks enemy ids from
 * the list for Level_Manager.Level and pulls each enemy from a pool for that id. Nothing happens
 * during a boss battle.
 */
using UnityEngine;

public class Spawn_Enermy : MonoBehaviour {

    ObjectPool Pool;
    public string[] Enermy_Dachi_Name;
    public ObjectPool[] Enermy_Dachi;

    public int[] LevelEnermy_1;
    public int[] LevelEnermy_2;
    public int[] LevelEnermy_3;
    public int[] LevelEnermy_4;

    Transform My_Transform;
    Transform Player_Transform;
    public Transform[] Enermy_Point;
    public Transform Spawn_Point;

    public bool Run_Once;
    public float Distance;
    public float Far;

    public bool Is_Horiz;

    int Enermy_GaCha;

    void Awake()
    {
        My_Transform = transform;
        Player_Transform = FindObjectOfType<Player_Control>().transform;
        Pool = GameObject.Find("SwimmingPool_Enermy").GetComponent<ObjectPool>();
        // Draw also runs when the pool creates this object up front in its own Awake.
        Draw();
    }

	// Update is called once per frame
	void Update () {
        if (Level_Manager.BossBattle)
            return;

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

        Compare_Horiz();
        
        if(Distance > -Far && !Run_Once)
        {
            // The rotation turns 90 degrees per direction: 0, 90 or 180.
            Pool.GetOne(Spawn_Point.position, Quaternion.Euler(0, 0, 90 * Level_Manager.Level_Direction), Vector3.one);
            Run_Once = true;
        }
        // A Level_Change of 2 sends each active segment back to the pool.
        if (Distance > Far * 2 || Level_Manager.Level_Change == 2)
        {
            Pool.PutBack(gameObject);
        }
	}
    public void Draw()
    {
        if (Level_Manager.BossBattle)
            return;

        // Clearing Run_Once here lets a reused segment request a successor again.
        Run_Once = false;
        Compare_Horiz();

        // Enemies are placed only when the player is within 3 units on the cross axis.
        if (Is_Horiz == false)
            return;

        // Self_Evade holds the ids picked at earlier points of this segment, indexed by point, so
        // Enermy_Point can have at most three entries.
        int[] Self_Evade = new int[] { 99, 99, 99 };

        for(int i = 0; i < Enermy_Point.Length; i++)
        {
            // Each level list needs more distinct ids than are already taken, or its re-roll loop
            // cannot end. For a Level outside 1 to 4, no case runs and the previous Enermy_GaCha
            // is used again.
            switch(Level_Manager.Level)
            {
                case 1:
                    Enermy_GaCha = LevelEnermy_1[Random.Range(0, LevelEnermy_1.Length)];
                    for(int j = 0; j < 3; j++)
                    {
                        // Each level checks against all three earlier picks.
                        while(Enermy_GaCha == Self_Evade[j])
                        {
                            Enermy_GaCha = LevelEnermy_1[Random.Range(0, LevelEnermy_1.Length)];
                        }
                    }
                    Self_Evade[i] = Enermy_GaCha;
                    break;
                case 2:
                    Enermy_GaCha = LevelEnermy_2[Random.Range(0, LevelEnermy_2.Length)];
                    while (Enermy_GaCha == Self_Evade[0] || Enermy_GaCha == Self_Evade[1] || Enermy_GaCha == Self_Evade[2])
                    {
                        Enermy_GaCha = LevelEnermy_2[Random.Range(0, LevelEnermy_2.Length)];
                        print(Enermy_GaCha);
                    }
                    Self_Evade[i] = Enermy_GaCha;
                    break;
                case 3:
                    Enermy_GaCha = LevelEnermy_3[Random.Range(0, LevelEnermy_3.Length)];
                    while (Enermy_GaCha == Self_Evade[0] || Enermy_GaCha == Self_Evade[1] || Enermy_GaCha == Self_Evade[2])
                    {
                        Enermy_GaCha = LevelEnermy_3[Random.Range(0, LevelEnermy_3.Length)];
                        print(Enermy_GaCha);
                    }
                    Self_Evade[i] = Enermy_GaCha;
                    break;
                case 4:
                    Enermy_GaCha = LevelEnermy_4[Random.Range(0, LevelEnermy_4.Length)];
                    while (Enermy_GaCha == Self_Evade[0] || Enermy_GaCha == Self_Evade[1] || Enermy_GaCha == Self_Evade[2])
                    {
                        Enermy_GaCha = LevelEnermy_4[Random.Range(0, LevelEnermy_4.Length)];
                        print(Enermy_GaCha);
                    }
                    Self_Evade[i] = Enermy_GaCha;
                    break;
            }
            
            // PROB is set back to 2 for every point, so each point gets an enemy with a one-in-two
            // chance.
            int PROB = 2;
            if (Random.Range(0, 2) == 0 && PROB != 0)
            {
                PROB--;
            }
            else
            {
                // The pool for an id is found by name on first use and then kept in Enermy_Dachi.
                if (Enermy_Dachi[Enermy_GaCha] == null)
                {
                    Enermy_Dachi[Enermy_GaCha] = GameObject.Find("SwimmingPool_Enermy_" + Enermy_Dachi_Name[Enermy_GaCha]).GetComponent<ObjectPool>();
                }

                // Each axis offset lies between -0.25 and 0.25. A value of 0.9 gives (0.9 - 0.5) *
                // 0.5 = 0.2.
                Vector3 Set_Random = (new Vector3(Random.value, Random.value, 0) - new Vector3(0.5f, 0.5f, 0)) * 0.5f;
                Enermy_Dachi[Enermy_GaCha].GetOne(Enermy_Point[i].position + Set_Random, Quaternion.identity, Vector3.one);
            }
        }
        
    }
    void Compare_Horiz()
    {
        // Directions 0 and 2 compare x and direction 1 compares y. Any other value keeps the last
        // Is_Horiz.
        if (Level_Manager.Level_Direction == 0)
        {
            Is_Horiz = 
                Mathf.Abs(Player_Transform.position.x - My_Transform.position.x) < 3 &&
                Mathf.Abs(Player_Transform.position.x - My_Transform.position.x) > -3;
        }
        else if (Level_Manager.Level_Direction == 1)
        {
            Is_Horiz = 
                Mathf.Abs(Player_Transform.position.y - My_Transform.position.y) < 3 &&
                Mathf.Abs(Player_Transform.position.y - My_Transform.position.y) > -3;
        }
        else if (Level_Manager.Level_Direction == 2)
        {
            Is_Horiz =
                Mathf.Abs(Player_Transform.position.x - My_Transform.position.x) < 3 &&
                Mathf.Abs(Player_Transform.position.x - My_Transform.position.x) > -3;
        }
    }
}
