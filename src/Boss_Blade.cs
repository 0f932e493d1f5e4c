/*
 * 
 * 
 * Boss攻擊範圍
 * 
 */

using UnityEngine;

public class Boss_Blade : MonoBehaviour
{
    UI_Manager HayUI;

    Player_Control PC;

    Camera_Follow CF;

    public float KnockBack_Force;

    void Start()
    {
        HayUI = FindObjectOfType<UI_Manager>();

        CF = FindObjectOfType<Camera_Follow>();

        PC = FindObjectOfType<Player_Control>();
    }

    /// <summary>
    /// Runs on every physics step while the player overlaps the blade, so the upward knockback
    /// repeats throughout; damage, hurt animation and camera shake apply only outside
    /// invincibility.
    /// </summary>
    void OnTriggerStay2D(Collider2D COL)
    {
        if (COL.gameObject.tag == "Player")
        {
            // Replaces the whole velocity, zeroing its x, even while the player is invincible.
            Player_Control.RIGID.velocity = new Vector3(0, KnockBack_Force, 0);

            if (!Player_Muteki.Muteki_ING)
            {
                PC.HP_Change(-1);

                HayUI.HP_Refresh(false);

                HayUI.ScreenLight_Refresh(true);

                Player_Control.ANIME.Play("Rote_Hurt");

                // Starts the player's invincibility count, which prevents a hit every frame.
                Player_Muteki.Count_RunOnce = true;

                CF.SendMessage("Camera_Shock");
            }
        }
    }
}
