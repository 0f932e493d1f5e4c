/*
 * 
 * Boss Core
 * 
 */

using UnityEngine;

public class Boss_Core : MonoBehaviour
{
    ObjectPool Pool_BE1;
    ObjectPool Pool_BE2;

    Transform My_T;

    /// <summary>
    /// Spacing of the explosion pairs after death; it is never reset, so once it passes
    /// Boom_CD_Full a pair spawns on every frame.
    /// </summary>
    public float Boom_CD = 0;
    public float Boom_CD_Full = 0.05f;

    /// <summary>
    /// Seconds after death before HayUI.End is called; End is then called again on each later
    /// frame.
    /// </summary>
    public float End_CD = 0;
    public float End_CD_Full = 10f;

    public bool Ded;

    UI_Manager HayUI;

    void Start()
    {
        My_T = transform;

        HayUI = FindObjectOfType<UI_Manager>();
    }

    void Update()
    {
        if (Ded)
        {
            if (End_CD <= End_CD_Full)
            {
                End_CD += Time.deltaTime;
            }
            if (End_CD > End_CD_Full)
            {
                HayUI.End();
            }

            if (Boom_CD <= Boom_CD_Full)
            {
                Boom_CD += Time.deltaTime;
            }
            if (Boom_CD > Boom_CD_Full)
            {
                if (Pool_BE1 == null)
                {
                    Pool_BE1 = GameObject.Find("SwimmingPool_BlueExplo1").GetComponent<ObjectPool>();
                }

                if (Pool_BE2 == null)
                {
                    Pool_BE2 = GameObject.Find("SwimmingPool_BlueExplo2").GetComponent<ObjectPool>();
                }

                // Each explosion lands at a random offset of up to 5 units on x and y, at a
                // whole-degree rotation from 0 to 359 and at scale 2.
                Pool_BE1.GetOne(My_T.position + new Vector3(Random.Range(-5f, 5f), Random.Range(-5f, 5f), 0),
                    Quaternion.Euler(0, 0, Random.Range(0, 360)), new Vector3(2f, 2f, 2f));
                Pool_BE2.GetOne(My_T.position + new Vector3(Random.Range(-5f, 5f), Random.Range(-5f, 5f), 0),
                    Quaternion.Euler(0, 0, Random.Range(0, 360)), new Vector3(2f, 2f, 2f));
            }
        }

        if (invis_Time <= invis_Time_Full)
        {
            invis_Time += Time.deltaTime;
        }

        // Re-enables the hit box and light once the invincibility window passes after a part
        // break, while the boss lives.
        if (invis_Time >= invis_Time_Full && !Ded)
        {
            COLLIDER.enabled = true;
            Light.enabled = true;
        }
    }

    /// <summary>
    /// Boss_HP counts down in steps of 10, one per part; Boss_HP_Part is the part now being hit,
    /// refilled to 10 each time it breaks.
    /// </summary>
    public int Boss_HP;
    public int Boss_HP_Part;

    public Animator ANIME;

    public Boss Boss_Action;

    public float invis_Time;
    public float invis_Time_Full;

    public BoxCollider2D COLLIDER;
    public Light Light;

    void Make_Damage(int Damage)
    {
        // Overkill is lost: with 3 left in the part and 5 damage, the part goes to -2 and is then
        // simply refilled to 10.
        Boss_HP_Part -= Damage;

        // Die runs only on breaking a part when Boss_HP is already 0 or less, and does not stop
        // the block below, so from 0 the killing hit also sets Hurt, calls Back a second time and
        // leaves Boss_HP at -10.
        if (Boss_HP <= 0 && Boss_HP_Part <= 0)
        {
            Die();
        }

        if (Boss_HP_Part <= 0)
        {
            Boss_HP -= 10;
            Boss_HP_Part = 10;

            ANIME.SetTrigger("Hurt");

            // The hit box and light stay off until Update sees invis_Time reach invis_Time_Full.
            COLLIDER.enabled = false;
            Light.enabled = false;
            invis_Time = 0;

            Boss_Action.Back();
        }
    }

    void Die()
    {
        ANIME.SetTrigger("Die");

        COLLIDER.enabled = false;
        Light.enabled = false;

        Boss_Action.Back();

        // Ded keeps Update from re-enabling the hit box and starts the explosion and end timers.
        Ded = true;
    }
}
