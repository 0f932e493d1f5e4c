/*
 * Bounces the player straight up at Bounc_Force when it touches this object, and refills the
 * player's bullets to Bullet_Max.
 */
using UnityEngine;

public class Bouncing : MonoBehaviour {
	private Rigidbody2D Player_RIGID;
	public float Bounc_Force;

	void Start () {
		Player_RIGID = GameObject.Find ("Player").GetComponent<Rigidbody2D>();
	}
	
	void OnCollisionEnter2D(Collision2D COL){
		if(COL.gameObject.tag =="Player"){
			Player_RIGID.velocity = new Vector2(0 , Bounc_Force);
			Player_Control.Bullet_Count = Player_Control.Bullet_Max;
		}

	}
}
