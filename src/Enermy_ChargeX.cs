/*
 * Steers an enemy toward the player by force while capping its speed, and shrinks its vertical
 * velocity each frame by DeForce_Y. Start caches the player and this enemy's pool. Draw only
 * refills HP, and Start does not call it, so HP keeps its serialized value until Draw runs. Death
 * spawns a corpse, gems and explosions, then returns the object to its pool.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Enermy_ChargeX : MonoBehaviour {
    [Header("敵人基本體質")]
    public float Speed;
    public float Speed_Max;
    public float HP_Full;
    public float HP;
    public int Drop_Gem;
    [Header("Special")]
    public float DeForce_Y;
    [Header("")]
    Transform My_Transform, Player_Transform;
    Rigidbody2D RIGID;
    Vector3 Velocity;
    ObjectPool Pool_Gem;
    ObjectPool Pool;
    ObjectPool Pool_BlueExplo1, Pool_BlueExplo2, Pool_Cropse;
    // Use this for initialization
    void Start () {
        My_Transform = transform;
        Player_Transform = FindObjectOfType<Player_Control>().transform;
        RIGID = GetComponent<Rigidbody2D>();
        Pool = GameObject.Find("SwimmingPool_Enermy_ChargeX").GetComponent<ObjectPool>();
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
        // The first test sees RIGID.velocity before anything here writes it, so the second test
        // repeats the same reading and exactly one branch runs.
        if (RIGID.velocity.magnitude>Speed_Max)
        {
            Velocity = RIGID.velocity.normalized * Speed_Max;
        }
        if (RIGID.velocity.magnitude <= Speed_Max)
        {
            // The force is scaled by Time.deltaTime. Unity applies AddForce at the next physics
            // step, so the velocity read on the next line does not include it yet.
            RIGID.AddForce((Player_Transform.position - My_Transform.position).normalized * Speed * Time.deltaTime);
            Velocity = RIGID.velocity;
        }
        // This is applied every frame, so it depends on frame rate. Example: DeForce_Y 0.9 shrinks
        // the y speed by 10% per frame, and a value above 1 makes it grow.
        Velocity.y *= DeForce_Y;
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
            Pool_Cropse.GetOne(My_Transform.position, My_Transform.rotation, new Vector3(1, 1, 5));
            Dropping_Gem(Drop_Gem);
            Pool_BlueExplo1.GetOne(My_Transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)), Vector3.one);
            Pool_BlueExplo2.GetOne(My_Transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)), Vector3.one);
            // The combo counts only when this hit leaves HP above -10, so a large overkill earns
            // no combo.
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
        // Example: Drop_Gem 15 gives one gem with the (2,2,2) argument and two with Vector3.one.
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
