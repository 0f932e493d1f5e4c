/*
 * A pooled enemy that flies straight at the player every frame and, whenever the player is
 * attacking and its cooldown has passed, fires four DmgBalls at 90-degree steps and plays its
 * burst animation. Make_Damage lowers HP; at 0 or below it spawns two explosions, drops gems,
 * leaves a corpse marked with scale z 1, may add to the combo, and returns itself to its pool.
 * Pools for the death effects are looked up by name the first time they are needed.
 */
using UnityEngine;

public class Enermy_AttackBoom : MonoBehaviour {

    //--
    [Header("敵人基本體質")]
    public float Speed;
    public float HP_Full;
    public float HP;
    public int Drop_Gem;
    
    //--

    [Header("Special")]
    //--
    public float Shoot_Speed;

    public float Boom_CD;
    public float Boom_CD_Full;
    //-- 

    //--

    [Header("")]

    Rigidbody2D RIGID;
    Vector3 Velocity;

    //自己需要的池子
    ObjectPool Pool_Gem;
    ObjectPool Pool_DmgBall;
    ObjectPool Pool;
    ObjectPool Pool_BlueExplo1;
    ObjectPool Pool_BlueExplo2;
    ObjectPool Pool_Cropse;

    //--
    Transform My_Transform;
    Transform Player_Transform;

    Animator ANIME;

    // Use this for initialization
    void Start () {
        RIGID = GetComponent<Rigidbody2D>();

        //--
        My_Transform = transform;
        Player_Transform = FindObjectOfType<Player_Control>().transform;

        Pool_DmgBall = GameObject.Find("SwimmingPool_DmgBall").GetComponent<ObjectPool>();
        Pool = GameObject.Find("SwimmingPool_Enermy_AttackBoom").GetComponent<ObjectPool>();

        ANIME = GetComponent<Animator>();

        Draw();
	}
	
	// Update is called once per frame
	void Update () {
        Move();

        if (Player_Control.Attacking)
        {
            Boom();
        }

        //冷卻
        if (Boom_CD <= Boom_CD_Full)
        {
            Boom_CD += Time.deltaTime;
        }
    }

    /// <summary>
    /// Velocity is set outright each frame, always Speed in magnitude and aimed at the player,
    /// overriding any other push.
    /// </summary>
    void Move() { RIGID.velocity = ((Player_Transform.position - My_Transform.position).normalized * Speed); }


    void Boom()
    {
        // Boom_CD must strictly exceed Boom_CD_Full; Update stops counting just past it, so the
        // burst stays ready until the next firing.
        if (Boom_CD <= Boom_CD_Full)
        {
            return;
        }

        Boom_CD = 0;

        //射出四個砲彈
        for (int i = 0; i < 4; i++)
        { Pool_DmgBall.GetOne(My_Transform.position, Quaternion.Euler(0, 0, 90 * i), new Vector3(0.125f, 0.125f, Shoot_Speed)); }

        ANIME.Play("Enermy_AttackBoom_Boom");
    }


    //-- 公用方法
    public void Draw()
    {
        HP = HP_Full;
    }

    public void Make_Damage(int Damage)
    {
        HP -= Damage;

        if (HP <= 0)
        {
            if (Pool_BlueExplo1 == null)
            {
                Pool_BlueExplo1 = GameObject.Find("SwimmingPool_BlueExplo1").GetComponent<ObjectPool>();
            }

            if (Pool_BlueExplo2 == null)
            {
                Pool_BlueExplo2 = GameObject.Find("SwimmingPool_BlueExplo2").GetComponent<ObjectPool>();
            }

            if (Pool_Cropse == null)
            {
                Pool_Cropse = GameObject.Find("SwimmingPool_Cropse").GetComponent<ObjectPool>();
            }

            Pool_BlueExplo1.GetOne(My_Transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)), Vector3.one);
            Pool_BlueExplo2.GetOne(My_Transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)), Vector3.one);

            Dropping_Gem(Drop_Gem);

            Pool_Cropse.GetOne(My_Transform.position, My_Transform.rotation, new Vector3(1, 1, 1));

            //連擊
            if (HP > -10)
            {
                Player_ComboSystem.Combo_Count += 1;
                Player_ComboSystem.Stop_Count = true;
            }

            Pool.PutBack(gameObject);
        }
    }

    public void Dropping_Gem(int HowMany)
    {
        if (Pool_Gem == null)
        { Pool_Gem = GameObject.Find("SwimmingPool_Gem").GetComponent<ObjectPool>(); }

        // Every 10 gives a large gem and every 2 of the rest a small one; e.g. 27 gives 2 large
        // and 3 small, the odd 1 dropped.
        int Big = HowMany / 10;
        int Small = ((HowMany % 10) / 2);

        for (int i = Big; i > 0; i--)
        {
            Pool_Gem.GetOne(transform.position, Quaternion.identity, new Vector3(2f, 2f, 2f));
        }
        for (int i = Small; i > 0; i--)
        {
            Pool_Gem.GetOne(transform.position, Quaternion.identity, Vector3.one);
        }
    }
}
