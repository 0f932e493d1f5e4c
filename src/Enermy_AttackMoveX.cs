/*
 * A pooled enemy that travels along one axis chosen by Level_Manager.Level_Direction and, when the
 * player is attacking and its cooldown has passed, sidesteps across that axis at twice its speed
 * while firing a DmgBall the other way, switching sides each time. Draw, called once from Start,
 * sets the direction, turns the body to match and picks the first side at random. Its death steps
 * match the other enemies, marking its corpse with scale z 3.
 */
using UnityEngine;

public class Enermy_AttackMoveX : MonoBehaviour {

    //--
    [Header("敵人基本體質")]
    public float Speed;
    public float HP_Full;
    public float HP;
    public int Drop_Gem;
    //--

    [Header("Special")]
    //--
    public int Dir;
    /// <summary>
    /// +1 or -1: the side of the next sidestep, flipped after each shot.
    /// </summary>
    public int Shoot_Dir;
    public float Shoot_Speed;
    public Transform Shoot_Point;
    //--

    public float Dodge_CD;
    public float Dodge_CD_Full;

    //--

    [Header("")]
    //--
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

    // Use this for initialization
    void Start () {
        My_Transform = transform;
        RIGID = GetComponent<Rigidbody2D>();

        //--
        Pool_DmgBall = GameObject.Find("SwimmingPool_DmgBall").GetComponent<ObjectPool>();
        Pool = GameObject.Find("SwimmingPool_Enermy_AttackMoveX").GetComponent<ObjectPool>();

        Draw();
	}
	
	// Update is called once per frame
	void Update () {
        if (Player_Control.Attacking)
        {
            ShootDodge();
        }
        else
        {
            Move();
        }

        if (Dodge_CD <= Dodge_CD_Full)
        {
            Dodge_CD += Time.deltaTime;
        }
    }

    public void Move()
    {
        // Only the travel axis is overwritten, so the other component keeps what it had, such as
        // the sidestep speed.
        Velocity = RIGID.velocity;

        if (Dir == 0)
        {
            Velocity.y = Speed;
            RIGID.velocity = Velocity;
        }
        else if (Dir == 1)
        {
            Velocity.x = Speed;
            RIGID.velocity = Velocity;
        }
        else if (Dir == 2)
        {
            Velocity.y = -Speed;
            RIGID.velocity = Velocity;
        }
    }




    void ShootDodge()
    {
        if (Dodge_CD <= Dodge_CD_Full)
        {
            return;
        }

        Dodge_CD = 0;

        Velocity = RIGID.velocity;


        if (Dir == 0 || Dir == 2)
        {
            // Shoot_Dir 1 sidesteps toward +x while the 90-degree shot goes toward -x; -1 reverses
            // both.
            Velocity.x = Speed * Shoot_Dir * 2;

            Pool_DmgBall.GetOne(Shoot_Point.position, Quaternion.Euler(0, 0, 90 * Shoot_Dir), new Vector3(0.25f, 0.25f, Shoot_Speed));

            Shoot_Dir *= -1;
        }
        else if (Dir == 1)
        {
            // Dir 1 moves along x, so it sidesteps along y and fires the other way along y.
            Velocity.y = Speed * Shoot_Dir * 2;

            Pool_DmgBall.GetOne(Shoot_Point.position, Quaternion.Euler(0, 0, 90 + 90 * Shoot_Dir), new Vector3(0.25f, 0.25f, Shoot_Speed));

            Shoot_Dir *= -1;
        }

        RIGID.velocity = Velocity;
    }


    //-- 公用方法
    public void Draw()
    {
        HP = HP_Full;

        Dir = Level_Manager.Level_Direction;
        // Rotates the body by 90 degrees per Dir step, so Shoot_Point turns with it.
        My_Transform.rotation = Quaternion.Euler(0, 0, 90 * Dir);

        // Random.Range(0, 2) yields 0 or 1, giving Shoot_Dir 1 or -1.
        Shoot_Dir = (Random.Range(0, 2) != 0 ? -1 : 1);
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

            Dropping_Gem(Drop_Gem);

            // Scale z 3 picks this enemy's sprite in Corpse.
            Pool_Cropse.GetOne(My_Transform.position, My_Transform.rotation, new Vector3(1, 1, 3));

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
        { Pool_Gem = GameObject.Find("SwimmingPool_Gem").GetComponent<ObjectPool>(); }

        // e.g. 15 gives 1 large gem and 2 small, the odd 1 dropped.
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
