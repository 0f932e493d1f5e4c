/*
 * Damage hitbox with two modes. Under the player (Is_CropseHit false), contact with an object
 * tagged Enermy while Attack_CD is full places a slash aimed at the target, stops its body unless
 * it is named Boss_Core, sends Make_Damage, bounces and freezes the player, shakes the camera and
 * refills bullets. In the pooled mode (Is_CropseHit true), Start draws two crossed slashes; the
 * hitbox then damages enemies without touching the player and returns itself to its pool once
 * LiveTime passes LiveTime_Full.
 */
using UnityEngine;

public class Player_Rotating_Hitbox : MonoBehaviour
{
    public int DMG;

    private GameObject CAMERA;
    Transform My_Transform;

    Player_Control Player_Control;

    public float Attack_CD;
    public float Attack_CD_Full;

    public int Damage;

    private ObjectPool Pool_EffectSlash;

    UI_Manager HayUI;

    bool Stop_Check;

    public bool Is_CropseHit;

    private ObjectPool Pool_CH;

    public float LiveTime;
    public float LiveTime_Full;

    #region 開始

    void Start()
    {
        My_Transform = transform;

        CAMERA = FindObjectOfType<Camera_Follow>().gameObject;

        // In player mode, the parent must carry Player_Control for the hit handling below.
        if (Is_CropseHit == false)
        {
            Player_Control = My_Transform.parent.GetComponent<Player_Control>();
        }

        //===

        Attack_CD = Attack_CD_Full;

        Pool_EffectSlash = GameObject.Find("SwimmingPool_EffectSlash").GetComponent<ObjectPool>();

        HayUI = FindObjectOfType<UI_Manager>();

        if (Is_CropseHit == true)
        {
            Pool_CH = GameObject.Find("SwimmingPool_CropseHit").GetComponent<ObjectPool>();

            Draw();
        }

    }
    #endregion
    //=====================
    void Update()
    {

        if (Attack_CD < Attack_CD_Full)
        {
            Attack_CD += Time.deltaTime;
        }
        if (Is_CropseHit == true)
        {
            if (LiveTime <= LiveTime_Full)
            {
                LiveTime += Time.deltaTime;
            }

            if (LiveTime > LiveTime_Full)
            {
                Pool_CH.PutBack(this.gameObject);
            }
        }

    }
    //=====================
    void Draw()
    {
        if (Is_CropseHit == true)
        {
            // Restarts the lifetime; the two slashes are 90 degrees apart around a random base,
            // e.g. base 100 gives 145 and 55.
            LiveTime = 0;

            int Modify = Random.Range(0, 360);

            Pool_EffectSlash.GetOne(My_Transform.position,
                Quaternion.Euler(0, 0, Modify + 45),
                Vector3.one);
            Pool_EffectSlash.GetOne(My_Transform.position,
                Quaternion.Euler(0, 0, Modify - 45),
                Vector3.one);
        }

    }
    //=====================
    void OnTriggerStay2D(Collider2D COL)
    {
        GameObject ENE = COL.gameObject;

        // OnTriggerStay2D fires on every physics step while overlapping, so Attack_CD alone limits
        // how often the same enemy is hit.
        if (ENE.tag == "Enermy" && Attack_CD >= Attack_CD_Full)
        {
            // Atan2 of the hitbox-minus-enemy offset is turned into degrees, negated and shifted
            // by -28 to rotate the slash, placed 0.55 units toward the enemy; e.g. an enemy
            // straight below gives Atan2 0 and an angle of -28.
            if (Is_CropseHit == false)
            {

                //計算斜角
                Quaternion atan2 = Quaternion.Euler(0, 0,
                    (Mathf.Atan2(My_Transform.position.x - ENE.transform.position.x,
                                   My_Transform.position.y - ENE.transform.position.y)
                     )
                     / Mathf.PI * -180 - 28);
                //起始點 y=x/90 +方向
                Pool_EffectSlash.GetOne(My_Transform.position
                                        + (ENE.transform.position - My_Transform.position).normalized * 0.55f,
                                        atan2,
                                        Vector3.one);

                if (ENE.name != "Boss_Core")
                {
                    ENE.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
                }

                ENE.SendMessage("Make_Damage", Damage);
                // Object_Stop right after zeroes the body's speed, so the bounce really lands when
                // Object_Start calls Stepped_Monster again, unless KBV is set.
                Player_Control.Stepped_Monster();
                Player_Control.Object_Stop();
                CAMERA.SendMessage("Camera_Shock");

                Player_Control.Bullet_Count = Player_Control.Bullet_Max;

                HayUI.AttackTime_Refresh();

                //--
                if (Level_Manager.Selled_Item[0] == true)
                {
                    // With Level_Manager.Selled_Item[0] set, the timer starts half full, so the
                    // next hit comes after half of Attack_CD_Full.
                    Attack_CD = Attack_CD_Full * 0.5f;
                }
                else
                {
                    Attack_CD = 0;
                }
            }
            else
            {
                //計算斜角
                Quaternion atan2 = Quaternion.Euler(0, 0,
                (Mathf.Atan2(My_Transform.position.x - ENE.transform.position.x,
                                My_Transform.position.y - ENE.transform.position.y)
                    )
                    / Mathf.PI * -180 - 28);
                //起始點 y=x/90 +方向
                Pool_EffectSlash.GetOne(My_Transform.position
                                        + (ENE.transform.position - My_Transform.position).normalized * 0.55f,
                                        atan2,
                                        Vector3.one);
                // This mode stops every enemy's body, with no Boss_Core exception, and leaves the
                // player and bullets untouched.
                ENE.GetComponent<Rigidbody2D>().velocity = Vector3.zero;

                ENE.SendMessage("Make_Damage", Damage);

                Attack_CD = 0;
            }
        }
    }
}
