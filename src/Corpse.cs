/*
 * A pooled corpse that, when started, takes its sprite from the z of its scale and flies off at a
 * random velocity; it returns to its pool through PUT, or through PUT_Early, which also spawns a
 * hit effect, only when Level_Manager.Selled_Item[7] is set.
 */
using UnityEngine;

public class Corpse : MonoBehaviour {
    public float Fly_Force;
    public Sprite[] Enermy_Outward;

    Transform My_Transform;
    SpriteRenderer SR;

    ObjectPool Pool;
    ObjectPool Pool_CH; //CropseHit的池子

    Rigidbody2D RIGID;

    void Start() {
        SR = GetComponent<SpriteRenderer>();
        Pool = GameObject.Find("SwimmingPool_Cropse").GetComponent<ObjectPool>();
        Pool_CH = GameObject.Find("SwimmingPool_CropseHit").GetComponent<ObjectPool>();
        My_Transform = transform;
        RIGID = GetComponent<Rigidbody2D>();

        Draw();
    }

    void Draw()
    {
        // The enemies here pass z 1, 2 or 3, so Enermy_Outward needs at least four sprites.
        SR.sprite = Enermy_Outward[(int)My_Transform.localScale.z];
        RIGID.velocity = new Vector2(Random.value - 0.5f, Random.value - 0.5f) * Fly_Force * Random.Range(.5f, 1f);
    }

    void PUT() { Pool.PutBack(gameObject); }

    void PUT_Early()
    {
        if (Level_Manager.Selled_Item[7])
        {
            Pool_CH.GetOne(My_Transform.position, Quaternion.identity, Vector3.one);
            Pool.PutBack(gameObject);
        }
    }
}
