/*
 * Steers an enemy toward the player by force while capping its speed, and shrinks its horizontal
 * velocity each frame by DeForce_X. Start caches the player and this enemy's pool. Draw only
 * refills HP and is not called from Start. Death spawns a corpse, gems and explosions before the
 * object goes back to its pool.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Enermy_ChargeY : MonoBehaviour {
    [Header("敵人基本體質")]
    public float Speed;
    public float Speed_Max;
    public float HP_Full;
    public float HP;
    public int Drop_Gem;
    [Header("Special")]
    public float DeForce_X;
    [Header("")]
    Transform My_Transform, Player_Transform;
    Rigidbody2D RIGID;
    Vector3 Velocity;
    ObjectPool Pool_Gem;
    ObjectPool Pool;
    ObjectPool Pool_BlueExplo1, Pool_BlueExplo2,Pool_Cropse;
    // Use this for initialization
    void Start () {
        My_Transform = transform;
        Player_Transform = FindObjectOfType<Player_Control>().transform;
        RIGID = GetComponent<Rigidbody2D>();
        Pool = GameObject.Find("SwimmingPool_Enermy_ChargeY").GetComponent<ObjectPool>();
    }
    void Update () {
        Move();
    }
    public void Draw()
    {
        HP = HP_Full;
    }
    void Move()
    {
        // Both tests read the same unchanged RIGID.velocity, so either the capped copy or the
        // post-force reading fills Velocity, never both.
        if (RIGID.velocity.magnitude > Speed_Max)
        {
            Velocity = RIGID.velocity.normalized * Speed_Max;
        }
        if (RIGID.velocity.magnitude <= Speed_Max)
        {
            // The pull is the unit vector toward the player times Speed·deltaTime. AddForce takes
            // effect at the next physics step, not in the velocity read just after.
            RIGID.AddForce((Player_Transform.position - My_Transform.position).normalized * Speed * Time.deltaTime);
            Velocity = RIGID.velocity;
        }
        // This damping runs every Update. Example: DeForce_X 0.5 halves the x speed each frame, so
        // the enemy closes in mostly along y.
        Velocity.x *= DeForce_X;
        RIGID.velocity = Velocity;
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
            Pool_Cropse.GetOne(My_Transform.position, My_Transform.rotation, new Vector3(1, 1, 6));
            Dropping_Gem(Drop_Gem);
            Pool_BlueExplo1.GetOne(My_Transform.position, Quaternion.Euler(0,0,Random.Range(0,360)), Vector3.one);
            Pool_BlueExplo2.GetOne(My_Transform.position, Quaternion.Euler(0, 0, Random.Range(0,360)), Vector3.one);
            // The combo is awarded only if the final HP is above -10.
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
        // Example: Drop_Gem 9 gives zero big gems and four small ones, since 9 % 10 / 2 is 4.
        int Big = HowMany / 10, Small = HowMany % 10 / 2;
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
