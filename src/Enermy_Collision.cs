/*
 * Handles the player touching an enemy, checked on every physics step of contact. If the first
 * contact normal points down, it shakes the camera, refills bullets and refreshes the UI without
 * harm. Otherwise, unless the player's invincibility or attack flags are set, it knocks the player
 * back, turns them to face the enemy, takes one HP and updates the UI.
 */
using UnityEngine;

public class Enermy_Collision : MonoBehaviour {
    GameObject CAMERA;
    Vector3 SCALE;
    Player_Control Player_Control;
    Transform My_Transform;
    public Vector2 KBV;
    ObjectPool Pool_BlueExplo1, Pool_BlueExplo2;
    UI_Manager HayUI;
    // Use this for initialization
    void Start () {
        My_Transform = transform;
        CAMERA = FindObjectOfType<Camera_Follow>().gameObject;
        Player_Control = FindObjectOfType<Player_Control>();
        HayUI = FindObjectOfType<UI_Manager>();
    }
    
    void OnCollisionStay2D (Collision2D COL)
    {
        GameObject Contact = COL.gameObject;
        Transform CBtrf = Contact.transform;
        if (Contact.tag=="Player")
        {
            // This branch has no flag check, so it repeats on every step the contact lasts.
            if(COL.contacts[0].normal.y < 0)
            {
                CAMERA.SendMessage("Camera_Shock");
                Player_Control.Bullet_Count = Player_Control.Bullet_Max;
                Player_Control.Rotate();
                HayUI.AttackTime_Refresh();
            }
            else if (Player_Muteki.Muteki_ING == false && Player_Muteki.Attack_ING == false)
            {
                Player_Control.ABLE = false;
                Player_Control.Bullet_Count = Player_Control.Bullet_Max;
                // The sign makes the push point away from the enemy. Example: KBV (4, 6) with the
                // player on the left becomes (-4, 6).
                KBV.x = KBV.x * Mathf.Sign(CBtrf.position.x - My_Transform.position.x);
                Player_Control.RIGID.velocity = KBV;
                Player_Control.KBV = KBV;
                // KBV.x is restored to its magnitude so the next hit signs it fresh instead of
                // flipping an already negative value.
                KBV.x = Mathf.Abs(KBV.x);
                SCALE = CBtrf.localScale;
                // The player's scale.x takes the sign toward the enemy, so they face the enemy
                // that hit them.
                SCALE.x = Mathf.Sign(My_Transform.position.x - CBtrf.position.x);
                CBtrf.localScale = SCALE;
                Player_Control.ANIME.SetTrigger("Hurt");
                Player_Muteki.Count_RunOnce = true;
                CAMERA.SendMessage("Camera_Shock");
                Player_Control.HP_Change(-1);
                HayUI.ScreenLight_Refresh(true);
                HayUI.HP_Refresh(false);
            }
        }
    }
}
