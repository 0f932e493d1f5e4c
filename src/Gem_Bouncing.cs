/*
 * Moves a pooled gem from launch to pickup. Draw, also called from Start, randomizes its launch,
 * look, facing and pickup radius and restarts the pickup cooldown. Until the cooldown ends, Update
 * keeps its horizontal speed. After that it pulls the gem toward the player within Distance and
 * collects it within Min_Dis. Collisions with layers 8 and 9 bounce it using the velocity saved at
 * the end of the previous Update.
 */
using UnityEngine;

public class Gem_Bouncing : MonoBehaviour {
	private Rigidbody2D RIGID;
	private Vector3 Velocity;
	private Vector3 Prev_V;
	public float Distance;
	public float Draw_Force;
	public float Fly_Force;
	private Transform My_Transform;
	private Transform Player_Transform;
	private Vector2 Save_Velocity;
	public float Min_Dis;
	private ObjectPool Pool;
	private ObjectPool Pool_GemCollect;
	private SpriteRenderer SR;
	public Sprite[] Looks;
	private UI_Manager HayUI;
	[Header("可拾取計時")]
	public float Collect_CD;
	public float Collect_CD_Full;

	void Start () {
		My_Transform = transform;
		Player_Transform = GameObject.Find("Player").transform;
		Pool = GameObject.Find("SwimmingPool_Gem").GetComponent<ObjectPool>();
		Pool_GemCollect = GameObject.Find("SwimmingPool_GemCollect").GetComponent<ObjectPool>();
		RIGID = GetComponent<Rigidbody2D>();
		SR = GetComponent<SpriteRenderer>();
		HayUI = FindObjectOfType<UI_Manager>();
		Draw();
	}
	
	void Update () {
		if((My_Transform.position - Player_Transform.position).magnitude < Distance && Collect_CD >= Collect_CD_Full){
			RIGID.velocity = (Player_Transform.position - My_Transform.position).normalized * Fly_Force;
		} else {
			Move();
		}
		if(Collect_CD < Collect_CD_Full){
			Collect_CD += Time.deltaTime;
		}
		if((My_Transform.position - Player_Transform.position).magnitude < Min_Dis && Collect_CD >= Collect_CD_Full){
			// Tiers by Combo_Count: 0-3 gives 2 or 10, 4-7 gives 3 or 15, and exactly 8 gives 4 or
			// 20. Any other count adds nothing, but the gem is still collected. E.g. a big gem at
			// combo 5 adds 15.
			if(Player_ComboSystem.Combo_Count >= 0 && Player_ComboSystem.Combo_Count < 4){
				// Abs is needed because Draw may flip the x scale to -2.
				Player_Status.Gem_Have += Mathf.Abs(My_Transform.localScale.x) != 2 ? 2 : 10;
				Player_Status.Score += Mathf.Abs(My_Transform.localScale.x) != 2 ? 2 : 10;
			}  else if(Player_ComboSystem.Combo_Count >= 4 && Player_ComboSystem.Combo_Count < 8){
				Player_Status.Gem_Have += Mathf.Abs(My_Transform.localScale.x) != 2 ? 3 : 15;
				Player_Status.Score += Mathf.Abs(My_Transform.localScale.x) != 2 ? 3 : 15;
			} else if(Player_ComboSystem.Combo_Count == 8){
				Player_Status.Gem_Have += Mathf.Abs(My_Transform.localScale.x) != 2 ? 4 : 20;
				Player_Status.Score += Mathf.Abs(My_Transform.localScale.x) != 2 ? 4 : 20;
			}
			Pool_GemCollect.GetOne(My_Transform.position , Quaternion.Euler(0 , 0, Random.Range(0 , 360)) , My_Transform.localScale);
			HayUI.GemKoRe_Refresh();
			PUT();
		}
		Prev_V = RIGID.velocity;
	}

	public void Draw(){
		if(Level_Manager.Selled_Item[2]){
			// Owning sold item 2 widens the pickup radius from 1 to 5.
			Min_Dis = 5;
		} else {
			Min_Dis = 1;
		}
		Collect_CD = 0;
		My_Transform.position = new Vector3(My_Transform.position.x , My_Transform.position.y , 0);
		int Turn = Random.Range(0,2) != 0 ? -1 : 1;
		My_Transform.localScale = new Vector3(My_Transform.localScale.x*Turn , My_Transform.localScale.y , 1);
		float Temp_X = Random.Range(-1f,1f);
		float Temp_Y = Random.Range(-0.8f,0.8f);
		Save_Velocity = new Vector3(Temp_X , Temp_Y) * Draw_Force * Random.Range(0.5f , 1f);
		RIGID.velocity = Save_Velocity;
		SR.sprite = Looks[Random.Range(0,Looks.Length)];
	}

	private void Move(){
		Velocity = RIGID.velocity;
		// Only x is pinned, so the y speed stays under physics.
		Velocity.x = Save_Velocity.x;
		RIGID.velocity = Velocity;
	}

	private void PUT(){
		Pool.PutBack(gameObject);
	}

	void OnCollisionEnter2D(Collision2D COL){
		GameObject Temp_GameObject = COL.gameObject;
		if(Temp_GameObject.layer == 8 || Temp_GameObject.layer == 9){
			if(COL.contacts[0].normal == Vector2.left || COL.contacts[0].normal == Vector2.right){
				// Side hits reverse and damp the horizontal speed, e.g. 4 becomes -3.2; the
				// contact normal must match exactly.
				Save_Velocity.x *= -0.8f;
			}
			if(COL.contacts[0].normal == Vector2.up){
				// Bounces off the speed from before contact: falling faster than 8 rebounds at 8,
				// slower than 3 (or rising) at 3, otherwise at 0.9 of it, e.g. -5 gives 4.5.
				if(Prev_V.y < -8){
					Prev_V.y = 8;
				}
				else if(Prev_V.y > -3){
					Prev_V.y = 3;
				} else {
					Prev_V.y *= -0.9f;
				}
				RIGID.velocity = Prev_V;
			}
		}
	}
}
