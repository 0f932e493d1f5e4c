/*
 * A pooled enemy that always faces the player and, while the player is not attacking, is pushed
 * toward them with its speed held to Speed_Max; while the player attacks, it leaps away once per
 * cooldown and plays its dodge animation. Its death steps match the other enemies: gems, a corpse
 * marked with scale z 2, two explosions, a possible combo point, then back to its pool. Start does
 * not call Draw, so HP begins at its inspector value until Draw is called.
 */
using UnityEngine;

public class Enermy_AttackDodge : MonoBehaviour {

    //--
    [Header("敵人基本體質")]
    public float Speed;
    public float Speed_Max;
    public float HP_Full;
    public float HP;
    public int Drop_Gem;
    //--

    [Header("Special")]
    //--
    public float Dodge_CD;
    public float Dodge_CD_Full;

    //--

    [Header("")]
    //--
    Transform My_Transform;
    Transform Player_Transform;

    Rigidbody2D RIGID;
    Vector3 Velocity;

    //自己需要的池子
    ObjectPool Pool_Gem;
    ObjectPool Pool;
    ObjectPool Pool_BlueExplo1;
    ObjectPool Pool_BlueExplo2;
    ObjectPool Pool_Cropse;

    Animator ANIME;

    // Use this for initialization
    void Start () {
        My_Transform = transform;
        Player_Transform = FindObjectOfType<Player_Control>().transform;

        RIGID = GetComponent<Rigidbody2D>();

        ANIME = GetComponent<Animator>();

        Pool = GameObject.Find("SwimmingPool_Enermy_AttackDodge").GetComponent<ObjectPool>();
	}
	
	// Update is called once per frame
	void Update () {
        if (Dodge_CD <= Dodge_CD_Full)
        {
            Dodge_CD += Time.deltaTime;
        }

        Face();

        if (Player_Control.Attacking)
        {
            Dodge();
        }
        else
        {
            // Move runs only on frames the player is not attacking, so the pull toward the player
            // stops during attacks.
            Move();
        }
    }


    //-- 公用方法
    public void Draw()
    {
        HP = HP_Full;
    }

    void Move()
    {
        // A frame that clamps the speed adds no force; the force itself is scaled by frame time.
        if (RIGID.velocity.magnitude > Speed_Max)
        {
            RIGID.velocity = RIGID.velocity.normalized * Speed_Max;
        }
        else
        { RIGID.AddForce((Player_Transform.position - My_Transform.position).normalized * Speed * Time.deltaTime); }
    }

    void Face()
    {
        // The x scale becomes +1 or -1 toward the player, +1 when level with it since
        // Mathf.Sign(0) is 1; z is forced to 1.
        My_Transform.localScale = new Vector3(Mathf.Sign(Player_Transform.position.x - My_Transform.position.x), My_Transform.localScale.y, 1);
    }


    void Dodge()
    {
        if (Dodge_CD <= Dodge_CD_Full)
        {
            return;
        }

        Dodge_CD = 0;

        // The leap is set as a velocity away from the player of Speed times 0.8 times frame time,
        // e.g. Speed 1000 at 0.02 seconds gives 16.
        Velocity = (My_Transform.position - Player_Transform.position).normalized * Speed * 0.8f * Time.deltaTime;
        RIGID.velocity = Velocity;

        ANIME.Play("Enermy_AttackDodge_Dodge");
    }
    //--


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

            Dropping_Gem(Drop_Gem);

            Pool_Cropse.GetOne(My_Transform.position, My_Transform.rotation, new Vector3(1, 1, 2));

            Pool_BlueExplo1.GetOne(My_Transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)), Vector3.one);
            Pool_BlueExplo2.GetOne(My_Transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)), Vector3.one);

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
        {
            Pool_Gem = GameObject.Find("SwimmingPool_Gem").GetComponent<ObjectPool>();
        }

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
