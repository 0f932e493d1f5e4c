/*
 * Drives one background segment of a level that scrolls down, right or up according to
 * Level_Manager.Level_Direction (0, 1 or 2). Each frame Update measures how far the player has
 * moved past this segment along that direction. Once the player is within Far, it calls GET a
 * single time to spawn what comes next. Once the player is beyond twice Far, it returns itself to
 * the background pool, or destroys itself if it is a turn piece. A turn is coordinated through the
 * shared Level_Manager.Level_Change: at 2 a plain segment picks the new direction, and at 1 a
 * piece with Is_Turn set spawns the new direction's content. A camera rotation follows when the
 * player reaches Target_Dis.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Spawn_Wall : MonoBehaviour
{
    private ObjectPool Pool;
    private ObjectPool Pool_Platform;
    private ObjectPool Pool_PlatformR;
    private ObjectPool Pool_PlatformU;
    private ObjectPool Pool_Ruins;
    private ObjectPool Pool_RuinsR;
    private ObjectPool Pool_RuinsU;
    private ObjectPool Pool_Enermy;
    private ObjectPool Pool_Light;

    public GameObject[] BG_Dachi;
    public GameObject BG;
    public GameObject LevelTurn_DownToRight;
    public GameObject LevelTurn_RightToDown;
    public GameObject LevelTurn_RightToUp;
    public GameObject LevelTurn_UpToRight;
    public GameObject Chase_Platform;
    public GameObject Shelter;
    public GameObject Boss;

    private Transform My_Transform;
    private Transform Player_Transform;
    public Transform Spawn_Point;
    private Transform LevelTurn_Transform;

    public static int Mark;
    public int Fortune = 48763;
    public bool Run_Once;
    public bool Run_Once_Turn;
    public bool Is_Turn;
    /// <summary>
    /// Both shelter fields are static, so every segment shares them. Draw_Shelter rerolls and
    /// resets them.
    /// </summary>
    public static int Shelter_SpawnPos;
    public static bool Shelter_RunOnce;
    /// <summary>
    /// Because this flag is static, the shelter draw in Awake happens only for the first instance
    /// that wakes while it is false.
    /// </summary>
    public static bool Hajime;
    public string WhatIsThis;
    /// <summary>
    /// These fields form a delay timer. Start_Count arms it, Rotate_CD counts seconds until it
    /// passes Rotate_CD_Full, and Send_Rot is the camera angle delivered when the timer expires.
    /// </summary>
    public bool Start_Count;
    public float Rotate_CD;
    public float Rotate_CD_Full;
    public float Send_Rot;
    /// <summary>
    /// Records whether the current rightward run began from a downward run. It only selects which
    /// UI rotation animation plays.
    /// </summary>
    private bool Is_Down;
    public float Distance;
    public float Far;
    /// <summary>
    /// Holds the coordinate where the player triggers the turn, x or y depending on direction.
    /// LevelChange_Logic sets it to the player's position plus or minus Plus_Dis.
    /// </summary>
    public float Target_Dis;
    public float Plus_Dis;
    private Animator UI_Button;
    private UI_Manager HayUI;

    private void Awake()
    {
        Pool = GameObject.Find("SwimmingPool_Backgorund").GetComponent<ObjectPool>();
        My_Transform = transform;
        Player_Transform = FindObjectOfType<Player_Control>().transform;
        UI_Button = GameObject.Find("Canvas").GetComponent<Animator>();
        HayUI = FindObjectOfType<UI_Manager>();


        // Draw runs for every segment, so each segment woken outside a boss battle advances
        // Level_Progress by one.
        Draw();
        if (!Hajime)
        {
            Draw_Shelter();
            Shelter_RunOnce = false;
            Hajime = true;
        }
        if (Is_Turn == true)
        {
            // && binds tighter than ||, so this matches exactly four (Level, Level_Progress_ARY)
            // pairs: (1,2), (2,1), (3,2) and (4,3). Only turn pieces in those stages show their
            // Shelter.
            if (Level_Manager.Level == 1 && Level_Manager.Level_Progress_ARY == 2 ||
                Level_Manager.Level == 2 && Level_Manager.Level_Progress_ARY == 1 ||
                Level_Manager.Level == 3 && Level_Manager.Level_Progress_ARY == 2 ||
                Level_Manager.Level == 4 && Level_Manager.Level_Progress_ARY == 3)
            {
                Shelter.SetActive(true);
            }
        }
    }

    // Update is called once per frame
    private void Update()
    {
        // Distance becomes positive once the player has moved past this segment in the travel
        // direction. That means below it when going down (0), right of it (1) and above it (2).
        // Any other direction leaves the previous value in place.
        if (Level_Manager.Level_Direction == 0)
        {
            Distance = My_Transform.position.y - Player_Transform.position.y;
        }
        else
        {
            if (Level_Manager.Level_Direction == 1)
            {
                Distance = Player_Transform.position.x - My_Transform.position.x;
            }
            else
            {
                if (Level_Manager.Level_Direction == 2)
                {
                    Distance = Player_Transform.position.y - My_Transform.position.y;
                }
            }
        }
        // Run_Once gates GET to one call per activation, and GET always sets it, so later frames
        // fall through to the removal checks. For example, with Far 10, spawning fires once
        // Distance exceeds -10 and removal once it exceeds 20.
        if (Distance > (-Far) && !Run_Once)
        {
            GET();
        }
        else
        {
            if (Distance > Far * 2 && !Is_Turn)
            {
                PUT();
            }
            else
            {
                // Turn pieces are not pooled. Leaving one behind resets Level_Change to 0, which
                // ends the turn cycle, and then destroys the piece.
                if (Distance > Far * 2 && Is_Turn)
                {
                    Level_Manager.Level_Change = 0;
                    Destroy(gameObject);
                }
            }
        }

        // While a turn is pending (Level_Change 1), this instance compares the player's position
        // on the previous travel axis with its own Target_Dis. Run_Once_Turn stops the trigger
        // from repeating until PUT clears it.
        if (Level_Manager.Level_Change == 1 && Run_Once_Turn == false)
        {
            if (Level_Manager.Level_Direction == 0)
            {
                // The window is open at both ends. With Target_Dis 60, the trigger fires while the
                // player's x is strictly between 57 and 63.
                if (Player_Transform.position.x > Target_Dis - 3f && Player_Transform.position.x < Target_Dis + 3f)
                {
                    Start_Count = true;
                    // Send_Rot follows 90 × the new direction: 0 for downward, 90 for rightward
                    // and 180 for upward.
                    Send_Rot = 0;
                    UI_Button.Play("ButtonRotating_RightToDown");
                    Run_Once_Turn = true;
                    HayUI.HintChange();
                    HayUI.ScreenLight_Refresh(false);
                }
            }
            else
            {
                if (Level_Manager.Level_Direction == 1)
                {
                    // Is_Down only picks the animation. Both branches use the same ±3 window and
                    // the same 90 degree angle.
                    if (Is_Down == true)
                    {
                        if (Player_Transform.position.y > Target_Dis - 3f && Player_Transform.position.y < Target_Dis + 3f)
                        {
                            Start_Count = true;
                            Send_Rot = 90;
                            UI_Button.Play("ButtonRotating_DownToRight");
                            Run_Once_Turn = true;
                            HayUI.HintChange();
                            HayUI.ScreenLight_Refresh(false);
                        }
                    }
                    else
                    {
                        if (Player_Transform.position.y > Target_Dis - 3f && Player_Transform.position.y < Target_Dis + 3f)
                        {
                            Start_Count = true;
                            Send_Rot = 90;
                            UI_Button.Play("ButtonRotating_UpToRight");
                            Run_Once_Turn = true;
                            HayUI.HintChange();
                            HayUI.ScreenLight_Refresh(false);
                        }
                    }
                }
                else
                {
                    if (Level_Manager.Level_Direction == 2)
                    {
                        // The two nested checks form the same open window of ±3 around Target_Dis
                        // on x.
                        if (Player_Transform.position.x > Target_Dis - 3f)
                        {
                            if (Player_Transform.position.x < Target_Dis + 3f)
                            {
                                Start_Count = true;
                                Send_Rot = 180;
                                UI_Button.Play("ButtonRotating_RightToUp");
                                Run_Once_Turn = true;
                                HayUI.HintChange();
                                HayUI.ScreenLight_Refresh(false);
                            }
                        }
                    }
                }
            }
        }

        // The camera target angle is handed over only after Rotate_CD passes Rotate_CD_Full. The
        // camera therefore turns about that many seconds after the trigger, not on the same frame.
        if (Start_Count)
        {
            if (Rotate_CD <= Rotate_CD_Full)
            {
                Rotate_CD += Time.deltaTime;//limit condition
            }

            if (Rotate_CD > Rotate_CD_Full)
            {
                Rotate_CD = 0;
                Start_Count = false;
                Camera_Follow.Rot_Target = Send_Rot;
                // When Selled_Item[4] is set, each completed turn also grants one HP and refreshes
                // the HP display.
                if (Level_Manager.Selled_Item[4] == true)
                {
                    Player_Status.Player_HP++;
                    HayUI.HP_Refresh(true);
                }
            }
        }
    }

    /// <summary>
    /// Activates the first entry of BG_Dachi as this segment's background, since only index 0 is
    /// ever used. Level_Progress is not advanced during a boss battle.
    /// </summary>
    private void Draw()
    {
        BG = BG_Dachi[0];
        BG.SetActive(true);
        if (!Level_Manager.BossBattle)
            Level_Manager.Level_Progress++;
    }

    private void GET()
    {
        // A plain segment reached while a turn is requested (Level_Change 2) picks the new
        // direction instead of spawning a background. Moving Level_Change to 1 lets a piece with
        // Is_Turn set spawn the next content.
        if (Level_Manager.Level_Change == 2 && Is_Turn == false)
        {
            LevelChange_Logic();
            Level_Manager.Level_Change = 1;
            Run_Once = true;
        }
        else
        {
            if (Level_Manager.Level_Change == 1 && Is_Turn == true)
            {
                // The switch reads the direction that LevelChange_Logic has already updated, so
                // each case lays out content for the new travel direction.
                switch (Level_Manager.Level_Direction)
                {
                    case 0:
                        // At level 5, a downward turn also places the Boss 15 units above the
                        // spawn point.
                        if (Level_Manager.Level == 5)
                        {
                            Instantiate(Boss, Spawn_Point.position + new Vector3(0f, 15f, 0f), Quaternion.identity);
                        }
                        // Each pool is looked up by name only the first time this instance needs
                        // it, then cached in its field.
                        if (Pool_Platform == null)
                        {
                            Pool_Platform = GameObject.Find("SwimmingPool_Platform").GetComponent<ObjectPool>();
                        }
                        // With direction 0, the factor -5 × (1 − 0) is -5, so content sits 5 units
                        // below the spawn point. The light uses -10 instead.
                        Pool_Platform.GetOne(Spawn_Point.position + new Vector3(0, -5 * (1 - Level_Manager.Level_Direction)), Quaternion.identity, Vector3.one);

                        if (Pool_Ruins == null)
                        {
                            Pool_Ruins = GameObject.Find("SwimmingPool_Ruins").GetComponent<ObjectPool>();
                        }
                        Pool_Ruins.GetOne(Spawn_Point.position + new Vector3(0, -5 * (1 - Level_Manager.Level_Direction)), Quaternion.identity, Vector3.one);

                        if (Pool_Enermy == null)
                        {
                            Pool_Enermy = GameObject.Find("SwimmingPool_Enermy").GetComponent<ObjectPool>();
                        }
                        Pool_Enermy.GetOne(Spawn_Point.position + new Vector3(0, -5 * (1 - Level_Manager.Level_Direction)), Quaternion.identity, Vector3.one);

                        if (Pool_Light == null)
                        {
                            Pool_Light = GameObject.Find("SwimmingPool_SunLight").GetComponent<ObjectPool>();
                        }
                        Pool_Light.GetOne(Spawn_Point.position + new Vector3(0, -10 * (1 - Level_Manager.Level_Direction)), Quaternion.identity, new Vector3(1f, 1f, -1f));


                        Camera_Follow.Limit_CameraX = Spawn_Point.position.x;
                        break;
                    case 1:
                        if (Pool_PlatformR == null)
                        {
                            Pool_PlatformR = GameObject.Find("SwimmingPool_Platform_R").GetComponent<ObjectPool>();
                        }
                        // Rightward content sits 5 units to the right of the spawn point.
                        Pool_PlatformR.GetOne(Spawn_Point.position + new Vector3(5, 0), Quaternion.identity, Vector3.one);

                        if (Pool_RuinsR == null)
                        {
                            Pool_RuinsR = GameObject.Find("SwimmingPool_Ruins_R").GetComponent<ObjectPool>();
                        }
                        Pool_RuinsR.GetOne(Spawn_Point.position + new Vector3(5, 0), Quaternion.identity, Vector3.one);

                        if (Pool_Enermy == null)
                        {
                            Pool_Enermy = GameObject.Find("SwimmingPool_Enermy").GetComponent<ObjectPool>();
                        }
                        // Enemies get a z rotation of 90 × direction degrees: 90 here and 180 in
                        // the upward case.
                        Pool_Enermy.GetOne(Spawn_Point.position + new Vector3(5, 0), Quaternion.Euler(0, 0, 90f * Level_Manager.Level_Direction), Vector3.one);

                        if (Pool_Light == null)
                        {
                            Pool_Light = GameObject.Find("SwimmingPool_SunLight").GetComponent<ObjectPool>();
                        }
                        Pool_Light.GetOne(Spawn_Point.position + new Vector3(5, 0), Quaternion.identity, Vector3.one);

                        // Creates a Chase_Platform 30 units to the left, rotated -90 degrees.
                        Instantiate(Chase_Platform, Spawn_Point.position + new Vector3(-30f, 0), Quaternion.Euler(0, 0, -90));

                        // Rightward runs bound the camera on y, while the two vertical cases bound
                        // it on x.
                        Camera_Follow.Limit_CameraY = Spawn_Point.position.y;
                        break;
                    case 2:
                        if (Pool_Platform == null)
                        {
                            Pool_Platform = GameObject.Find("SwimmingPool_Platform").GetComponent<ObjectPool>();
                        }
                        // For direction 2 the factor 1 − 2 is -1, so the same -5 formula gives +5
                        // and content sits 5 units above the spawn point.
                        Pool_Platform.GetOne(Spawn_Point.position + new Vector3(0, -5 * (1 - Level_Manager.Level_Direction)), Quaternion.identity, Vector3.one);

                        if (Pool_Ruins == null)
                        {
                            Pool_Ruins = GameObject.Find("SwimmingPool_Ruins").GetComponent<ObjectPool>();
                        }
                        Pool_Ruins.GetOne(Spawn_Point.position + new Vector3(0, -5 * (1 - Level_Manager.Level_Direction)), Quaternion.identity, Vector3.one);

                        if (Pool_Enermy == null)
                        {
                            Pool_Enermy = GameObject.Find("SwimmingPool_Enermy").GetComponent<ObjectPool>();
                        }
                        Pool_Enermy.GetOne(Spawn_Point.position + new Vector3(0, -5 * (1 - Level_Manager.Level_Direction)), Quaternion.Euler(0, 0, 90f * Level_Manager.Level_Direction), Vector3.one);

                        if (Pool_Light == null)
                        {
                            Pool_Light = GameObject.Find("SwimmingPool_SunLight").GetComponent<ObjectPool>();
                        }
                        Pool_Light.GetOne(Spawn_Point.position + new Vector3(0, -5 * (1 - Level_Manager.Level_Direction)), Quaternion.identity, new Vector3(1f, 1f, -1f));

                        // 20 × (1 − 2) gives -20, so the Chase_Platform starts 20 units below the
                        // spawn point.
                        Instantiate(Chase_Platform, Spawn_Point.position + new Vector3(0, 20 * (1 - Level_Manager.Level_Direction)), Quaternion.identity);

                        Camera_Follow.Limit_CameraX = Spawn_Point.position.x;
                        break;
                }

                // After the turn content, the first background of the new direction is taken from
                // the pool, rotated 90 × direction degrees.
                Pool.GetOne(Spawn_Point.position, Quaternion.Euler(0, 0, 90f * Level_Manager.Level_Direction), Vector3.one);
                Run_Once = true;
            }
            else
            {
                // A plain segment with no turn in progress just chains the next background. A turn
                // piece in any other Level_Change state spawns nothing.
                if (Is_Turn == false)
                {
                    Pool.GetOne(Spawn_Point.position, Quaternion.Euler(0, 0, 90f * Level_Manager.Level_Direction), Vector3.one);
                }
            }
        }
        // Set on every path, including the one that spawns nothing, so GET never repeats within
        // one activation.
        Run_Once = true;
    }

    /// <summary>
    /// Clears the per-activation flags before returning to the pool, so a reused segment can spawn
    /// and trigger again. The background child is hidden and released.
    /// </summary>
    private void PUT()//deactivate
    {
        Run_Once = false;
        Run_Once_Turn = false;
        if (BG != null)
        {
            BG.SetActive(false);
        }
        BG = null;
        Pool.PutBack(gameObject);
    }

    /// <summary>
    /// Rerolls the shelter position, then picks the next direction, instantiates the matching turn
    /// prefab at the spawn point and sets Target_Dis. Down and up always turn right. Right turns
    /// down at level 5, and otherwise turns down or up with equal odds, since Random.Range(0, 2)
    /// returns 0 or 1.
    /// </summary>
    private void LevelChange_Logic()
    {
        Draw_Shelter();

        switch (Level_Manager.Level_Direction)
        {
            case 0:
                Level_Manager.Level_Direction = 1;
                Instantiate(LevelTurn_DownToRight, Spawn_Point.position, Quaternion.identity);
                // Going down, y decreases, so the target lies Plus_Dis below the current y. For
                // example, y -100 with Plus_Dis 20 gives -120.
                Target_Dis = Player_Transform.position.y - Plus_Dis;
                Is_Down = true;
                break;
            case 1:
                if (Level_Manager.Level == 5)
                {
                    Level_Manager.Level_Direction = 0;
                    Instantiate(LevelTurn_RightToDown, Spawn_Point.position, Quaternion.identity);
                    // For rightward travel, the target lies Plus_Dis ahead on x.
                    Target_Dis = Player_Transform.position.x + Plus_Dis;
                }
                else
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        Level_Manager.Level_Direction = 0;
                        Instantiate(LevelTurn_RightToDown, Spawn_Point.position, Quaternion.identity);
                        Target_Dis = Player_Transform.position.x + Plus_Dis;
                    }
                    else
                    {
                        Level_Manager.Level_Direction = 2;
                        Instantiate(LevelTurn_RightToUp, Spawn_Point.position, Quaternion.identity);
                        Target_Dis = Player_Transform.position.x + Plus_Dis;
                    }
                }
                break;
            case 2:
                Level_Manager.Level_Direction = 1;
                Instantiate(LevelTurn_UpToRight, Spawn_Point.position, Quaternion.identity);
                // Going up, the target lies Plus_Dis above the current y.
                Target_Dis = Player_Transform.position.y + Plus_Dis;
                Is_Down = false;
                break;
        }
    }

    /// <summary>
    /// Integer Random.Range excludes its maximum, so Shelter_SpawnPos falls between 6 and 13.
    /// Shelter_RunOnce is cleared alongside it.
    /// </summary>
    public void Draw_Shelter()
    {
        Shelter_SpawnPos = UnityEngine.Random.Range(6, 14);
        Shelter_RunOnce = false;
    }
}
