/*
 * Fading afterimage: Start finds its pool, copies the sprite currently shown on the object named
 * Player and tints it COLOR; each frame alpha drops by 1 - Shadow_Speed until it reaches 0 and the
 * object returns to the pool.
 */
using UnityEngine;

public class Player_Shadow : MonoBehaviour {

    GameObject Player;

    ObjectPool Pool;

    SpriteRenderer SR;

    SpriteRenderer My_SR;

    public Color COLOR;

    public static float Shadow_Speed;

    void Start ()
    {
        Pool = GameObject.Find("SwimmingPool_PlayerShadow").GetComponent<ObjectPool>();

        SR = GameObject.Find("Player").GetComponent<SpriteRenderer>();

        My_SR = GetComponent<SpriteRenderer>();

        Draw();
    }
	
	void Update ()
    {
        // E.g. Shadow_Speed 0.9 removes 0.1 alpha per frame, so a full alpha fades in about 10
        // frames; a Shadow_Speed of 1 leaves alpha unchanged.
        My_SR.color -= new Color(0f, 0f, 0f, 1 - Shadow_Speed);

        if (My_SR.color.a <= 0)
        {
            Pool.PutBack(this.gameObject);
        }

    }

    void Draw()
    {
        My_SR.sprite = SR.sprite;

        My_SR.color = COLOR;
    }
}
