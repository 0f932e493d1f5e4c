/*
 * Controls an enemy that turns to face the player every frame. Start caches the player, the
 * rigidbody and this enemy's pool, then calls Draw to fill HP. Hasshin aims the velocity straight
 * at the player, and Make_Damage handles death effects, gem drops, the combo counter and the
 * return to the pool.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Enermy_ChaseEach : MonoBehaviour {
    [Header("敵人基本體質")]
    public float Speed;
    public float HP_Full;
    public float HP;
    public int Drop_Gem;
    [Header("Special")]
    [Header("null")]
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
        Pool = GameObject.Find("SwimmingPool_Enermy_ChaseEach").GetComponent<ObjectPool>();
        // Start calls Draw here, so HP is full from the first frame, unlike enemies whose Draw is
        // left to their spawner.
        Draw();
    }
    void Update()
    {
        Face();
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Draw()
    {
        HP = HP_Full;
    }
     void Hasshin()
    {
        // This replaces any current velocity with one of magnitude Speed aimed at where the player
        // is now; it does not steer afterward.
        RIGID.velocity = (Player_Transform.position - My_Transform.position).normalized * Speed;
    }
    void Face()
    {
        // Mathf.Sign returns 1 for zero, so scale.x is 1 when the player is right of or level with
        // the enemy and -1 when the player is to its left.
        My_Transform.localScale = new Vector3(Mathf.Sign(Player_Transform.position.x - My_Transform.position.x), My_Transform.localScale.y,1);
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
            // The pools are looked up by name only on the first death and then cached, so a pool
            // missing from the scene fails at that moment.
            Pool_Cropse.GetOne(My_Transform.position, My_Transform.rotation, new Vector3(1, 1, 7));
            Dropping_Gem(Drop_Gem);
            Pool_BlueExplo1.GetOne(My_Transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)), Vector3.one);
            Pool_BlueExplo2.GetOne(My_Transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)), Vector3.one);
            // The combo counts only when overkill stays under 10; for example, HP 3 hit for 10
            // ends at -7 and counts.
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
        // Example: 40 gives four big gems and no small ones, because 40 % 10 is 0.
        int Big = HowMany / 10 , Small = HowMany % 10 / 2;
        for(int i= Big; i > 0; i--)
        {
            Pool_Gem.GetOne(this.transform.position, Quaternion.identity, new Vector3(2, 2, 2));
        }
        for (int i = Small; i > 0; i--)
        {
            Pool_Gem.GetOne(this.transform.position, Quaternion.identity, Vector3.one);
        }
    }
}
