/*
 * Drives the player body each frame: FixedUpdate tests the box between the two Ground_Checker
 * points against the Ground and Wall layers to set IS_LAND and feeds speeds to the Animator.
 * Update advances the stop, jump and shoot timers and, while not frozen (Count false) and ABLE is
 * true, runs Move, Jump and Attack in that order on a copy of the body's velocity. Statics such as
 * RIGID, ANIME, Bullet_Count, Bullet_Max, KBV and ABLE are shared with other scripts, and RIGID
 * and ANIME are set only in Start. Object_Stop freezes the body until Stop_CD fills, and then
 * Object_Start releases it with KBV or a bounce.
 */
using UnityEngine;
using CrossPlatformInput = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager;

public class Player_Control : MonoBehaviour
{

    //=======================

    public static Rigidbody2D RIGID; //剛體

    public static Animator ANIME; //動畫

    public static bool Attacking;

    public GameObject Shadow;

    //=======================

    Transform My_Transform; //變形

    Transform Combo_Text;

    public Vector2 Velocity; //速度x y

    public Vector3 SCALE; //左右面向

    /// <summary>
    /// Velocity that Object_Start applies when a freeze ends; zero means bounce with
    /// Stepped_Monster instead, and it is reset to zero after each use.
    /// </summary>
    public static Vector2 KBV; //無敵物體位置修整
                               //=======================

    public float Input_x;             //x向的input

    public float Speed_Add_X;         //x向加速
    public float Speed_Max_X;         //x向最大加速

    public float Speed_Add_Y;         //y向加速
    public float Speed_DropMax_Y;     //y向最大下墜速度

    public float Bullet_Force;         //子彈給他面傷害
                                       //=======================

    [Header("Attack計時")]
    public float Shoot_CD; //射擊CD 偽技能CD 
    public float Shoot_CD_Full;

    [Header("Stop計時")]
    public float Stop_CD;  //暫停時間
    public float Stop_CD_Full;

    [Header("Jump計時")]
    public float Jump_CD; //跳躍CD 地面冷卻
    public float Jump_CD_Full;
    //=======================
    [Header("")]
    public int Jump_AddCount; //小跳次數
    public int Jump_AddCount_Max;

    /// <summary>
    /// Shots left in the air; refilled to Bullet_Max on landing and on hitbox hits, and shown by
    /// UI_Manager.AttackTime_Refresh.
    /// </summary>
    public static int Bullet_Count; //子弹个数 
    public static int Bullet_Max; //子弹个数 

    //=======================
    [Header("布林們")]
    public bool IS_LAND; //有無站在障礙上

    public static bool IS_LAND_Static;

    public static bool MaKaSeTe; //Story 

    public static bool Event_Trigger; //技能學習確認按鈕

    public static bool ABLE = true; //可動否

    public bool ABLE_JumpAddCount; //可小跳否
    public bool ABLE_Shoot; //可射否
    public bool JUMPED; //跳否?

    public bool Count; //計時否

    public bool Land_Dust_Spawn; 
                                 //=======================
    [Header("物品池們")]
    private ObjectPool Pool_RunDust;

    private ObjectPool Pool_JumpDust;

    UI_Manager HayUI;

    public bool ABLE_Show;

    public Transform[] Ground_Checker = new Transform[2];
    //=======================

    void Start()
    {
        My_Transform = transform;

        RIGID = GetComponent<Rigidbody2D>();
        ANIME = GetComponent<Animator>();

        //===

        Bullet_Max = 4;
        Bullet_Count = Bullet_Max;

        Pool_JumpDust = GameObject.Find("SwimmingPool_JumpDust").GetComponent<ObjectPool>();
        Pool_RunDust = GameObject.Find("SwimmingPool_RunDust").GetComponent<ObjectPool>();

        Combo_Text = GameObject.Find("Bullet_Text").transform;

        HayUI = FindObjectOfType<UI_Manager>();

        //===
        Bullet_Count = 4;
        Bullet_Max = 4;
        Event_Trigger = false;
        MaKaSeTe = false;

    }
    //=======================
    void FixedUpdate()
    {

        // Standing needs overlap with Ground or Wall and a y speed under 3, so a body still rising
        // at, e.g., y speed 5 through a ledge does not count as landed.
        IS_LAND =
            (Physics2D.OverlapArea(Ground_Checker[0].position
                                    , Ground_Checker[1].position, LayerMask.GetMask("Ground")) ||

            Physics2D.OverlapArea(Ground_Checker[0].position
                                    , Ground_Checker[1].position, LayerMask.GetMask("Wall"))) &&
            Velocity.y < 3; /*下墜速度過快便站地無效*/


        ANIME.SetBool("IS_LAND", IS_LAND);
        ANIME.SetFloat("Speed_X", Mathf.Abs(Velocity.x));
        ANIME.SetFloat("Speed_Y", Velocity.y);

    }
    //=======================

    void Update()
    {
        //====================
        #region 停止系統

        if (Stop_CD < Stop_CD_Full && Count == true)
        {
            // Counts only while frozen; Object_Start sets it back to 0, so with Stop_CD_Full above
            // zero the check below fires once per freeze.
            Stop_CD += Time.deltaTime;
        }
        //==
        if (Stop_CD >= Stop_CD_Full)
        {
            Object_Start();
        }
        #endregion
        //====================
        #region 跳躍消失系統

        if (Jump_CD <= Jump_CD_Full)
        {
            // Time since the last ground jump; Jump uses it so touching ground during takeoff does
            // not cancel the held boost.
            Jump_CD += Time.deltaTime;
        }

        #endregion
        //====================
        #region 基本動作系統

        Velocity = RIGID.velocity;

        // Velocity was just copied from the body so Move, Jump and Attack edit the current speed
        // and write it back; all three are skipped while frozen or while ABLE is false.
        if (Count == false && ABLE == true)
        {
            Move();
            //==
            Jump();
            //==
            Attack();
        }

        // Keeps the bullet counter 0.9 above the player and 0.1 toward the facing side, since Move
        // sets localScale.x to 1 or -1.
        Combo_Text.position = My_Transform.position + new Vector3(0.1f  * My_Transform.localScale.x, 0.9f, 0f);
        #endregion
        //====================
        #region 便利控制區塊

        if (Shoot_CD < Shoot_CD_Full)
        {
            Shoot_CD += Time.deltaTime;
        }
        //====================
        if (Land_Dust_Spawn == true && IS_LAND == true)
        {
            JumpDust_Spawn();
            Land_Dust_Spawn = false;
        }

        // Other scripts read IS_LAND_Static; during story mode it keeps its last value instead of
        // following IS_LAND.
        if (MaKaSeTe == false)
            IS_LAND_Static = IS_LAND;
        else
        {
            // Moves the counter far off screen during story mode; the next frame's Update puts
            // it back once MaKaSeTe is false.
            Combo_Text.position = new Vector3(898, 898, 898);
        }

        #endregion
        //====================

    }
    #region 動作系統

    /// <summary>
    /// Takes the keyboard axis, lets held touch buttons override it, then accelerates, slows or
    /// flips facing.
    /// </summary>
    private void Move() //移动,  左右移动
    {
        //x軸
        Input_x = Input.GetAxisRaw("Horizontal"); //水平
        //行動式輸入
        if (CrossPlatformInput.GetButton("Left"))
        {
            Input_x = -1;
        }

        if (CrossPlatformInput.GetButton("Right"))
        {
            Input_x = 1;
        }

        // Releasing a touch button clears input for this frame, even if the keyboard axis is still
        // held.
        if (CrossPlatformInput.GetButtonUp("Left") || CrossPlatformInput.GetButtonUp("Right"))
        {
            Input_x = 0;
        }
        //移動
        if (CrossPlatformInput.GetButton("Left")
            || CrossPlatformInput.GetButton("Right")
            || Input.GetKey(KeyCode.LeftArrow)
            || Input.GetKey(KeyCode.RightArrow))
        {

            // Below max speed, or moving against the input, adds 30% of Speed_Max_X per frame;
            // e.g. Speed_Max_X 10 from rest gives 3, 6, 9, 12, then the next frame clamps to 10.
            // Mathf.Sign(0) is 1, so pressing left from rest also takes this branch.
            if (Mathf.Abs(Velocity.x) < Speed_Max_X
                || Mathf.Sign(Velocity.x) != Input_x)
            {
                Velocity.x += Speed_Max_X * 0.3f * Input_x;
                RIGID.velocity = Velocity;
            }
            else
            {
                Velocity.x = Speed_Max_X * Input_x;
                RIGID.velocity = Velocity;
            }

        }
        //減速
        if (Input_x == 0
            && Velocity.x != 0)
        {
            // Without input, keeps 70% of x speed each frame: 10, 7, 4.9, and so on, shrinking
            // toward zero without reaching it here.
            Velocity.x -= Velocity.x * 0.3f;
            RIGID.velocity = Velocity;
        }

        else
        if (Input_x != 0)
        {
            // Facing is set by writing the input sign into scale x; the dust effects and the
            // counter offset reuse that scale.
            SCALE = My_Transform.localScale;
            SCALE.x = Input_x;
            My_Transform.localScale = SCALE;
        }

    }
    //==

    public void Jump() //跳躍
    {
        // While Event_Trigger is set, the whole method is skipped, including the landing refill
        // and the fall clamp.
        if (Event_Trigger == true) return;
        //===
        if (CrossPlatformInput.GetButtonDown("Jump") || Input.GetKeyDown(KeyCode.Space))
        {
            // A ground jump sets the y speed, arms the hold boost with Jump_AddCount_Max steps,
            // restarts Jump_CD and spawns dust; Land_Dust_Spawn makes Update spawn another puff
            // once IS_LAND is true.
            if (IS_LAND == true)
            {
                Velocity.y = Speed_Add_Y;

                RIGID.velocity = Velocity;

                ABLE_JumpAddCount = true; //可小跳(次數剩餘)

                JUMPED = true; //剛跳過

                Land_Dust_Spawn = true; //起飛塵盾
                Jump_AddCount = Jump_AddCount_Max; //小跳次數

                Jump_CD = 0;

                JumpDust_Spawn();

                // With Level_Manager.Selled_Item[1] set, a ground jump also calls Rotate.
                if (Level_Manager.Selled_Item[1] == true)
                {
                    Rotate();
                }

            }
        }

        //按住  小跳
        if (CrossPlatformInput.GetButton("Jump") || Input.GetKey(KeyCode.Space))
        {
            // Each frame the button is held adds 20% of Speed_Add_Y until the count runs out; e.g.
            // Speed_Add_Y 10 and a max of 5 adds up to 10 extra.
            if (Jump_AddCount > 0 && ABLE_JumpAddCount == true)
            {
                Velocity.y += Speed_Add_Y * 0.2f; //y軸速度加
                RIGID.velocity = Velocity;

                Jump_AddCount--;
            }

            // Once back on ground after Jump_CD_Full seconds, holding stops boosting; the timer
            // keeps the takeoff frame itself from cancelling it.
            if (IS_LAND == true && Jump_CD >= Jump_CD_Full)
            {
                ABLE_JumpAddCount = false;
            }
        }

        //放開  
        if (CrossPlatformInput.GetButtonUp("Jump") || Input.GetKeyUp(KeyCode.Space))
        {
            // Releasing refills the boost count but disarms it, and clears JUMPED so Attack may
            // fire on the next press in the air.
            Jump_AddCount = Jump_AddCount_Max;
            ABLE_JumpAddCount = false; //小跳(次數剩餘)

            ABLE_Shoot = true;
            JUMPED = false;
        }

        // On ground, shooting is disabled and bullets refill with a UI update; when already full,
        // the method returns here and the fall clamp below is skipped.
        if (IS_LAND == true)
        {
            ABLE_Shoot = false;

            if (Bullet_Count != Bullet_Max)
            {
                Bullet_Count = Bullet_Max;
                HayUI.AttackTime_Refresh();
            }
            else return;


        }

        //下墜速度限制
        if (RIGID.velocity.y < Speed_DropMax_Y)
        {
            // Speed_DropMax_Y is the lowest y speed allowed, so any faster fall is clamped to it.
            Velocity.y = Speed_DropMax_Y;
            RIGID.velocity = Velocity;
        }

    }
    /// <summary>
    /// Holding jump in the air after a release (JUMPED false), with bullets left and Shoot_CD full,
    /// spends one bullet and spins; Shoot_CD spaces repeat shots while held.
    /// </summary>
    private void Attack()
    {
        if (CrossPlatformInput.GetButton("Jump") || Input.GetKey(KeyCode.Space))
        {
            if (IS_LAND == false
                && Bullet_Count > 0
                && Shoot_CD >= Shoot_CD_Full
                && JUMPED == false)
            {
                Rotate();

                Shoot_CD = 0;

                Bullet_Count--;

                Attacking = true;

                HayUI.AttackTime_Refresh();
            }
        }
        if (Bullet_Count <= 0)
        {
            ABLE_Shoot = false;
        }

    }

    #endregion
    #region 特殊動作系統

    /// <summary>
    /// The animation always plays, but the upward Bullet_Force is applied only when not already
    /// rising faster than 4.
    /// </summary>
    public void Rotate()
    {
        ANIME.Play("Rotating");
        if (Velocity.y > 4)
        {
            return;
        }

        Velocity.y = Bullet_Force;
        RIGID.velocity = Velocity;
    }

    /// <summary>
    /// Bounces by 1.2 times Bullet_Force with no speed check, unlike Rotate.
    /// </summary>
    public void Stepped_Monster()
    {
        Velocity.y = Bullet_Force * 1.2f;
        RIGID.velocity = Velocity;
    }

    #endregion
    #region 暫停系統
    //==暫停
    public void Object_Stop() //冻结
    {

        // Count true stops the action methods in Update and starts Stop_CD; the body's speed is
        // zeroed and the animator paused.
        Count = true;

        RIGID.velocity = new Vector2(0f, 0f);

        ANIME.speed = 0f;

    }
    //==重啟
    public void Object_Start() //解冻
    {

        Count = false;

        Stop_CD = 0;

        ANIME.speed = 1f;

        // A pending KBV takes priority; otherwise the player bounces off as from a stomp.
        if (KBV != new Vector2(0f, 0f))
        {
            RIGID.velocity = KBV;
        }
        else
        {
            Stepped_Monster(); //跳躍重生
        }

        KBV = new Vector2(0f, 0f);
    }

    #endregion
    #region 偷頭條演出

    private void RunDust_Spawn()
    {
        Pool_RunDust.GetOne(My_Transform.position
                                , Quaternion.identity
                                , My_Transform.localScale);
    }
    //==
    private void JumpDust_Spawn()
    {
        // The dust copies the player's scale so it faces the same way.
        Pool_JumpDust.GetOne(My_Transform.position
                                    //起始位置Key
                                    , Quaternion.identity
                                    //起始旋轉Key
                                    , My_Transform.localScale);
    }

    #endregion
    #region 狀態

    void ABLE_false()
    {
        // ABLE is static, so this stops Move, Jump and Attack for every player instance until
        // ABLE_True runs.
        ABLE = false;
    }

    void ABLE_True()
    {
        ABLE = true;
    }

    void JumpDust_Check()
    {
        Land_Dust_Spawn = true;
    }
    #endregion
    #region 導引事件

    public void HP_Change(int vari)
    {
        // vari is added as is, negative for damage. Any overflow past max is clamped and counts
        // one HPBonus; every fourth overflow raises max by one and heals it, e.g. at 4/4 with
        // bonus 3, a heal gives 5/5 and bonus 0.
        Player_Status.Player_HP += vari;

        if (Player_Status.Player_HP > Player_Status.Player_HP_Max)
        {
            Player_Status.Player_HP = Player_Status.Player_HP_Max;

            Player_Status.Player_HPBonus++;
            if (Player_Status.Player_HPBonus >= 4)
            {
                Player_Status.Player_HP++;
                Player_Status.Player_HP_Max++;
                Player_Status.Player_HPBonus = 0;
            }

            HayUI.HPBonus_Refresh();
        }

        // The flag passed is true for heals and for zero change.
        HayUI.HP_Refresh(vari >= 0);
    }

    #endregion
}
