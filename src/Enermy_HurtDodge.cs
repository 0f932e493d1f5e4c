/*
 * Drives a helmeted enemy that chases the player by force. The first hit strips the helmet, throws
 * the enemy away from the player and multiplies its speed by Speed_Times. Draw restores the helmet
 * state and HP, so the spawner must call it before reuse; Start does not. Death spawns effects and
 * gems and returns the object to its pool.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Enermy_HurtDodge : MonoBehaviour {
    [Header("敵人基本體質")]
    public float Speed;
    public float Speed_Max;
    public float HP_Full;
    public float HP;
    public int Drop_Gem;
    [Header("Special")]
    public bool Is_Dodged;
    public float Dodge_Force;
    public float Speed_Times;
    public Sprite WithHelmet, NoHelmet;
    [Header("")]
    Transform My_Transform, Player_Transform;
    Rigidbody2D RIGID;
    Vector3 Velocity;
    SpriteRenderer SR;
    ObjectPool Pool_Gem;
    ObjectPool Pool;
    ObjectPool Pool_BlueExplo1, Pool_BlueExplo2, Pool_Cropse;
    // Use this for initialization
    void Start () {
        My_Transform = transform;
        Player_Transform = FindObjectOfType<Player_Control>().transform;
        RIGID = GetComponent<Rigidbody2D>();
        Pool = GameObject.Find("SwimmingPool_Enermy_HurtDodge").GetComponent<ObjectPool>();
        SR = GetComponent<SpriteRenderer>();
    }
    void Update()
    {
        Face();
        Move();
    }
    public void Draw()
    {
        HP = HP_Full;
        // These resets undo the first-hit changes from Make_Damage so a pooled instance starts
        // helmeted again.
        Is_Dodged = false;
        Speed_Times = 1;
        SR.sprite = WithHelmet;
    }
    void Move()
    {
        if (RIGID.velocity.magnitude > Speed_Max)
        {
            // Speed_Times also scales the cap. Example: Speed_Max 3 and Speed_Times 7 reset any
            // speed above 3 to 21 in the same direction. That stays above 3, so this branch
            // repeats and no more force is added toward the player.
            RIGID.velocity = RIGID.velocity.normalized * Speed_Max * Speed_Times;
        }
        else
        {
            RIGID.AddForce((Player_Transform.position - My_Transform.position).normalized * Speed * Time.deltaTime*Speed_Times);
        }
    }
    void Face()
    {
        // The sign is reversed from a face-the-player rule: scale.x is 1 when the enemy is right
        // of the player.
        My_Transform.localScale = new Vector3(Mathf.Sign(My_Transform.position.x-Player_Transform.position.x), My_Transform.localScale.y, 1);
    }
    void Dodge()
    {
        RIGID.velocity = (My_Transform.position - Player_Transform.position).normalized * Dodge_Force;
        // Translate uses local axes by default, so this 0.7-unit step matches the world direction
        // away from the player only while the body is unrotated.
        My_Transform.Translate((My_Transform.position - Player_Transform.position).normalized * 0.7f);
    }
    public void Make_Damage(int Damage)
    {
        HP -= Damage;
        // The helmet branch runs on the first hit even if that hit is lethal, so a one-shot kill
        // spawns both corpse pieces.
        if (Is_Dodged==false)
        {
            if (Pool_Cropse == null)
            {
                Pool_Cropse = GameObject.Find("SwimmingPool_Cropse").GetComponent<ObjectPool>();
            }
            Pool_Cropse.GetOne(My_Transform.position, My_Transform.rotation, new Vector3(1, 1, 16));
            SR.sprite = NoHelmet;
            Dodge();
            Is_Dodged = true;
            Speed_Times = 7;
        }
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
            // The third argument differs from the helmet piece above, which used 16.
            Pool_Cropse.GetOne(My_Transform.position, My_Transform.rotation, new Vector3(1, 1, 8));
            Dropping_Gem(Drop_Gem);
            Pool_BlueExplo1.GetOne(My_Transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)), Vector3.one);
            Pool_BlueExplo2.GetOne(My_Transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)), Vector3.one);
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
