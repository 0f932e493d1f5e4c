/*
 * Drives an enemy that bounces back and forth along one axis of the level. Draw reads the level
 * direction, turns the body to match and starts the first bounce. Update then holds the speed
 * along the travel axis every frame, and side hits on layers 8 or 9 start the next bounce.
 * Make_Damage subtracts HP and, at zero or below, spawns a corpse, gems and explosions from pools
 * found by name, then returns this object to its own pool.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Enermy_BouncLR : MonoBehaviour {
    [Header("敵人基本體質")]
    public float Speed;
    public float HP_Full;
    public float HP;
    public int Drop_Gem;
    [Header("Special")]
    public int Dir = 0;
    [Header("")]
    Transform My_Transform;
    Rigidbody2D RIGID;
    Vector3 Velocity;
    ObjectPool Pool_Gem;
    ObjectPool Pool;
    ObjectPool Pool_BlueExplo1, Pool_BlueExplo2, Pool_Cropse;
    Animator ANIME;
    // Use this for initialization
    void Start () {
        My_Transform = transform;
        RIGID = GetComponent<Rigidbody2D>();
        ANIME = GetComponent<Animator>();
        Pool = GameObject.Find("SwimmingPool_Enermy_BouncLR").GetComponent<ObjectPool>();
        // Called last because Draw uses My_Transform, RIGID and ANIME, which the lines above
        // assign.
        Draw();
    }
    private void Update()
    {
        // Only the travel-axis component is overwritten, with its sign taken from localScale.x;
        // the other component keeps whatever physics left it.
        Velocity = RIGID.velocity;
        if (Dir==0||Dir==2)
        {
            Velocity.x = Speed* My_Transform.localScale.x;
        }
        if (Dir==1)
        {
            Velocity.y = Speed * My_Transform.localScale.x;
        }
        RIGID.velocity = Velocity;
    }
    public void Draw()
    {
        HP = HP_Full;
        Dir = Level_Manager.Level_Direction;
        My_Transform.rotation = Quaternion.Euler(0, 0, 90* Dir);
        if (Dir == 0 || Dir == 2)
        {
            BouncLR();
        }
        else if (Dir == 1)
        {
            BouncUD();
        }
    }
    private void OnCollisionEnter2D(Collision2D COL)
    {
        GameObject COL_T = COL.gameObject;
        if (COL_T.layer == 8 || COL_T.layer == 9 )
        {
            if (Dir == 0 || Dir == 2)
            {
                // A horizontal bouncer reverses only when the first contact normal is left or
                // right, so floor and ceiling hits keep its direction.
                if (COL.contacts[0].normal == Vector2.left || COL.contacts[0].normal == Vector2.right)
                {
                    BouncLR();
                }
            }
            if (Dir == 1)
            {
                if (COL.contacts[0].normal == Vector2.up || COL.contacts[0].normal == Vector2.down)
                {
                    BouncUD();
                }
            }
        }
    }
    private void BouncLR()
    {
        // Flipping localScale.x reverses the direction Update enforces. Example: Speed 5 and
        // scale.x going from 1 to -1 give Dir 0 a velocity of (-5, 3) and Dir 2 a velocity of (-5,
        // -3).
        My_Transform.localScale = new Vector3(My_Transform.localScale.x * -1, My_Transform.localScale.y, 1);
        if (Dir == 0)
        {
            RIGID.velocity = new Vector3(Speed * My_Transform.localScale.x, Speed * 0.6f);
        }
        else if (Dir == 2)
        {
            RIGID.velocity = new Vector3(Speed * My_Transform.localScale.x, -Speed * 0.6f);
        }
        ANIME.Play("Enermy_BouncingLR_Bounc");
    }
    private void BouncUD()
    {
        My_Transform.localScale = new Vector3(My_Transform.localScale.x * -1, My_Transform.localScale.y, 1);
        // The travel-axis speed follows the new scale sign, but x is -0.6·Speed whichever way the
        // enemy faces.
        RIGID.velocity = new Vector3(Speed * -0.6f, Speed * My_Transform.localScale.x);
        ANIME.Play("Enermy_BouncingLR_Bounc");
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
            Pool_Cropse.GetOne(My_Transform.position, My_Transform.rotation, new Vector3(1, 1, 4));
            Dropping_Gem(Drop_Gem);
            Pool_BlueExplo1.GetOne(My_Transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)), Vector3.one);
            Pool_BlueExplo2.GetOne(My_Transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)), Vector3.one);
            // The combo counts only when overkill is under 10. Example: HP 5 hit for 12 ends at -7
            // and counts, but a hit for 20 ends at -15 and does not.
            if (HP > -10)
            {
                Player_ComboSystem.Combo_Count += 1;
                Player_ComboSystem.Stop_Count = true;
            }
            Pool.PutBack(this.gameObject);
        }
    }
    public void Dropping_Gem(int HowMany)
    {
        if (Pool_Gem == null)
        {
            Pool_Gem = GameObject.Find("SwimmingPool_Gem").GetComponent<ObjectPool>();
        }
        // % and / bind left to right, so Small is (HowMany % 10) / 2. Example: 27 gives Big 2 and
        // Small 3, while 0 or a negative count spawns nothing.
        int Big = HowMany / 10, Small = HowMany % 10/2;
        for (int i = Big; i > 0; i--)
        {
            Pool_Gem.GetOne(this.transform.position, Quaternion.identity, new Vector3(2, 2, 2));
        }
        for (int i = Small; i > 0; i--)
        {
            Pool_Gem.GetOne(this.transform.position, Quaternion.identity, Vector3.one);
        }
    }
}
