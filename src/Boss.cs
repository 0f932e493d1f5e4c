/*
 * 
 * Boss
 * 
 */

using UnityEngine;

public class Boss : MonoBehaviour
{
    /// <summary>
    /// Distance Update moves the boss down on each frame it runs, not scaled by frame time; Back
    /// and Foward move 25 and 30 times this, 1 and 1.2 units at the default 0.04.
    /// </summary>
    public float Move_Speed = 0.04f;

    private Transform My_Transform;
    private Transform Player_Transform;

    private Camera_Follow Camera;
    private ObjectPool Pool_DmgBall;

    Animator ANIME;

    /// <summary>
    /// Cannon and Cannon_Transform are indexed in parallel by cannon number 0 to 2, so each needs
    /// at least three entries.
    /// </summary>
    public Animator[] Cannon;
    public Transform[] Cannon_Transform;

    /// <summary>
    /// Time_Dis counts seconds since the last cannon was drawn in a volley; the next draw happens
    /// once it passes Time_Dis_Max.
    /// </summary>
    public float Time_Dis;
    public float Time_Dis_Max;

    public float ActionRe_Time;

    /// <summary>
    /// Per cannon: Cannon_Start marks it as charging and Cannon_Timer counts the charge, which
    /// fires once it passes 1 second.
    /// </summary>
    public float[] Cannon_Timer = new float[3];
    public bool[] Cannon_Start = new bool[3];

    public bool Shooting;
    public int Draw_Number;
    /// <summary>
    /// Number of cannons drawn in the current volley, from 0 after Shoot up to 3.
    /// </summary>
    public int Progress;

    /// <summary>
    /// Cannons in the order drawn; Shoot fills it with 9, which matches no cannon index, so empty
    /// slots never block a draw.
    /// </summary>
    public int[] Cannon_Order = new int[3];

    public bool On;

    public AudioSource AS;
    public AudioSource CAS;
    /// <summary>
    /// AC needs at least five clips: 0 to 3 for the sound methods below and 4 for the clip Start
    /// plays on the camera's AudioSource.
    /// </summary>
    public AudioClip[] AC;

    void Start()
    {
        Level_Manager.BossBattle = true;

        My_Transform = transform;
        Player_Transform = FindObjectOfType<Player_Control>().transform;

        ANIME = GetComponent<Animator>();

        Camera = FindObjectOfType<Camera_Follow>();

        CAS = FindObjectOfType<Camera_Follow>().GetComponent<AudioSource>();
        CAS.clip = AC[4]; CAS.Play();

        Pool_DmgBall = GameObject.Find("SwimmingPool_DmgBall").GetComponent<ObjectPool>();
    }

    void Update()
    {
        // On is set only once, the first time the boss is more than 15 units above the player, and
        // nothing here clears it.
        if (My_Transform.position.y - Player_Transform.position.y > 15 && !On)
        {
            On = true;
            ANIME.SetTrigger("Live");
        }

        if (On)
        {
            // The boss acts only while the player is within 6 units of it on x; outside that band
            // the action timer, the volley and the descent all pause.
            if (Player_Transform.position.x > My_Transform.position.x - 6)
            {
                if (Player_Transform.position.x < My_Transform.position.x + 6)
                {
                    //每4秒做一個動作
                    if (ActionRe_Time < 4)
                    {
                        ActionRe_Time += Time.deltaTime;
                    }
                    if (ActionRe_Time >= 4)
                    {
                        ActionRe_Time = 0;
                        DoWhat();
                    }

                    if (Shooting)
                    {
                        // The gap stops counting once Progress reaches 3, so the draw block cannot
                        // run a fourth time and index Cannon_Order[3].
                        if (Time_Dis <= Time_Dis_Max && Progress < 3)
                        {
                            Time_Dis += Time.deltaTime;
                        }


                        if (Time_Dis > Time_Dis_Max)
                        {

                            // Draws a cannon not yet used this volley by redrawing on a repeat;
                            // e.g. the first draw gives 1, the second redraws until it gets 0 or
                            // 2, say 2, and the third can then only be 0.
                            Draw_Number = Random.Range(0, 3);

                            if (Progress == 1)
                            {
                                while (Draw_Number == Cannon_Order[0])
                                {
                                    Draw_Number = Random.Range(0, 3);
                                }
                            }

                            if (Progress == 2)
                            {
                                while (Draw_Number == Cannon_Order[0] || Draw_Number == Cannon_Order[1])
                                {
                                    Draw_Number = Random.Range(0, 3);
                                }
                            }

                            Cannon_Order[Progress] = Draw_Number;

                            Cannon_Start[Draw_Number] = true;

                            Cannon[Draw_Number].Play("Fire");

                            if (Progress < 3)
                            {
                                Progress += 1;
                            }

                            Time_Dis = 0;
                        }



                        // Each charging cannon fires one DmgBall from its own transform after 1
                        // second; the scale's z of 5 is what DmgBall uses as its speed along its
                        // up axis.
                        for (int i = 0; i < 3; i++)
                        {
                            if (Cannon_Start[i])
                            {
                                if (Cannon_Timer[i] <= 1)
                                {
                                    Cannon_Timer[i] += Time.deltaTime;
                                }

                                if (Cannon_Timer[i] > 1)
                                {
                                    Pool_DmgBall.GetOne(Cannon_Transform[i].position,
                                        Cannon_Transform[i].rotation, new Vector3(0.4f, 0.4f, 5.0f));

                                    Cannon_Start[i] = false;
                                    Cannon_Timer[i] = 0;

                                    // The last cannon drawn fires last and ends the volley.
                                    if (i == Cannon_Order[2])
                                    {
                                        Shooting = false;
                                    }
                                }
                            }
                        }
                    }



                    My_Transform.Translate(new Vector2(0, - Move_Speed));
                }
            }
        }
    }

    /// <summary>
    /// Slashes when the boss is less than 3 units above the player, or below it; e.g. boss at y 10
    /// and player at y 8 gives 2, a slash, while 5 apart starts a volley.
    /// </summary>
    void DoWhat()
    {

        if (My_Transform.position.y - Player_Transform.position.y < 3)
        {
            ANIME.SetBool("Slash", true);
        }
        else
        {
            Shoot();
        }
    }

    /// <summary>
    /// Restarts a volley; any cannon already charging keeps its timer and still fires.
    /// </summary>
    void Shoot()
    {
        Shooting = true;
        Progress = 0;

        for (int i = 0; i < 3; i++)
        {
            Cannon_Order[i] = 9;
        }
    }

    //攻擊時候會執行，晃動相機
    void Shock()
    {
        Camera.Camera_Shock();
    }

    void Slash_False() { ANIME.SetBool("Slash", false); }

    /// <summary>
    /// Called from Boss_Core when a part breaks and on death, pushing the boss up along its local
    /// y.
    /// </summary>
    public void Back()
    {
        My_Transform.Translate(0, Move_Speed * 25, 0);
    }

    public void Foward()
    {
        My_Transform.Translate(0, - Move_Speed * 30, 0);
    }

    /// <summary>
    /// Each sound method swaps the clip on AS and plays it, cutting off whatever AS was playing.
    /// </summary>
    void Step()
    {
        AS.clip = AC[0]; AS.Play();
    }

    void Charge()
    {
        AS.clip = AC[1]; AS.Play();
    }

    void Slash_S()
    {
        AS.clip = AC[2]; AS.Play();
    }

    void Boom()
    {
        AS.clip = AC[3]; AS.Play();
    }
}
