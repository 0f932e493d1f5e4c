/*
 * A pooled projectile that rescales itself from its starting scale by Scale_Times, moves along its
 * local up axis at a speed equal to its scale's z, and returns to its pool after Die_CD_Full
 * seconds unless Is_Forever is set. While it overlaps a player who is not invincible, it knocks
 * them back away from the ball, turns them toward it, sets their bullet count to the maximum,
 * takes one HP and starts their invincibility.
 */
using UnityEngine;

public class DmgBall : MonoBehaviour {

    GameObject CAMERA;

    Vector3 SCALE;

    Transform My_Transform;
    ObjectPool Pool;

    //--

    public Vector3 Scale;   //縮放比例
    public float Scale_Times;   //圖片縮放值

    public bool Is_Forever; //超過時間是否永久
    public float Die_CD;    //存放目前時間
    public float Die_CD_Full;   //死掉要的時間

    public Vector2 KBV;

    Player_Control PC;
    UI_Manager HayUI;

	// Use this for initialization
	void Start () {
        My_Transform = transform;
        CAMERA = FindObjectOfType<Camera_Follow>().gameObject;
        Pool = GameObject.Find("SwimmingPool_DmgBall").GetComponent<ObjectPool>();
        HayUI = FindObjectOfType<UI_Manager>();
        PC = FindObjectOfType<Player_Control>();

        Draw();
	}

    void Update()
    {
        if (!Is_Forever)
        {
            // Scale is captured once at Start, so the scale, and with it the speed taken from z,
            // is Scale times Scale_Times on every frame.
            My_Transform.localScale = Scale * Scale_Times;

            if (Die_CD <= Die_CD_Full)
            {
                Die_CD += Time.deltaTime;
            }
            if (Die_CD > Die_CD_Full)
            {
                Die_CD = 0;
                Die();
            }

            // A z of exactly 1 leaves the ball in place.
            if (My_Transform.localScale.z != 1)
            {
                My_Transform.Translate(Vector3.up * My_Transform.localScale.z * Time.deltaTime);
            }
        }
    }

    public void Draw()
    {
        Scale = My_Transform.localScale;
    }

    void OnTriggerStay2D(Collider2D COL)
    {
        GameObject OB = COL.gameObject;
        Transform T = OB.transform;

        if (OB.tag == "Player")
        {
            if (!Player_Muteki.Muteki_ING)
            {
                //硬直
                Player_Control.ABLE = false;

                Player_Control.Bullet_Count = Player_Control.Bullet_Max;
                //增加擊飛功能
                KBV.x *= Mathf.Sign(T.position.x - My_Transform.position.x);
                Player_Control.RIGID.velocity = KBV;
                Player_Control.KBV = KBV;
                KBV.x = Mathf.Abs(KBV.x);
                //--增加擊飛功能

                //調整方向
                SCALE = T.localScale;
                SCALE.x = Mathf.Sign(My_Transform.position.x - T.position.x);
                T.localScale = SCALE;

                Player_Control.ANIME.SetTrigger("Hurt");

                Player_Muteki.Count_RunOnce = true;

                CAMERA.SendMessage("Camera_Shock");

                PC.HP_Change(-1);

                HayUI.ScreenLight_Refresh(true);
                HayUI.HP_Refresh(false);
            }
        }
    }

    void Die() { Pool.PutBack(gameObject); }
}
