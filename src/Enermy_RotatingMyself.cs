/*
 * Drives an enemy that advances along the direction in Level_Manager.Level_Direction while a
 * sideways push flips sign on a timer, so its path zig-zags. Start caches the Rigidbody2D and the
 * enemy's own pool, then calls Draw, which restores HP, turns the sprite 90 degrees per Dir step
 * and picks a random first sideways sign. Each frame, Move caps speed and pushes forward, then
 * Turn pushes sideways. When HP runs out, Make_Damage spawns a corpse, gems and two explosions,
 * may bump the player's combo, and puts the object back in its pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enermy_RotatingMyself : MonoBehaviour {
	[Header("敵人基本體質")]
	public float Speed;
	public float SpeedMax;

	public float HP_Full;
	public float HP;

	public int Drop_Gem;

	[Header("Special")]
	public int Dir;

	public float Turn_CD;
	public float Turn_CD_Full;

	/// <summary>
	/// Sign of the sideways force, either +1 or -1. Turn negates it each time Turn_CD passes
	/// Turn_CD_Full.
	/// </summary>
	public int De_Dir;

	//Engine
	[Header("")]
	Rigidbody2D RIGID;
	Transform My_Transform;

	Vector3 Velocity;

	ObjectPool Pool_Gem;
	ObjectPool Pool;
	ObjectPool Pool_BlueExplo1;
	ObjectPool Pool_BlueExplo2;
	ObjectPool Pool_Cropse;

	// Use this for initialization
	void Start () {
		My_Transform = transform;

		RIGID = GetComponent<Rigidbody2D>();
		Pool = GameObject.Find("SwimmingPool_Enermy_RotatingMyself").GetComponent<ObjectPool>();

		Draw();
	}

	// Update is called once per frame
	void Update () {

		Move();
		Turn();
	}

	public void Draw() {
		HP = HP_Full;

		Dir = Level_Manager.Level_Direction;
		My_Transform.rotation = Quaternion.Euler(0f, 0f, 90f * Dir);

		// Random.Range with int bounds excludes the upper bound, so it returns 0 or 1 and each
		// sign comes up about half the time.
		De_Dir = (Random.Range(0, 2)==1)? 1 : -1;
	}

	void Move() {
		Velocity = RIGID.velocity;

		// Caps the sideways axis (x for Dir 0 or 2, y for Dir 1) so the alternating force from
		// Turn cannot build the sway past SpeedMax.
		if (Dir == 0 || Dir == 2) {
			if (Mathf.Abs(Velocity.x) >= SpeedMax) {
				Velocity.x = SpeedMax * Mathf.Sign(Velocity.x);
				RIGID.velocity = Velocity;
			}
		}
		else {
			if (Dir == 1) {
				if (Mathf.Abs(Velocity.y) >= SpeedMax) {
					Velocity.y = SpeedMax * Mathf.Sign(Velocity.y);
					RIGID.velocity = Velocity;
				}
			}
		}

		// Forward drive: Dir 0 goes up, 1 goes left and 2 goes down. Once that component reaches
		// SpeedMax it is pinned there; otherwise a force of Speed scaled by frame time is added.
		if (Dir == 0) {
			if (Velocity.y >= SpeedMax) {
				Velocity.y = SpeedMax;
				RIGID.velocity = Velocity;
			} else {
				RIGID.AddForce(new Vector2(0f, Speed) * Time.deltaTime);
			}
		}
		else {
			if (Dir == 1) {
				if (-Velocity.x >= SpeedMax) {
					Velocity.x = -SpeedMax;
					RIGID.velocity = Velocity;
				} else {
					RIGID.AddForce(new Vector2(-Speed, 0f) * Time.deltaTime);
				}
			}
			else {
				if (Dir == 2) {
					if (-Velocity.y >= SpeedMax) {
						Velocity.y = -SpeedMax;
						RIGID.velocity = Velocity;
					} else {
						RIGID.AddForce(new Vector2(0f, -Speed) * Time.deltaTime);
					}
				}
			}
		}
	}

	void Turn() {
		// Turn_CD counts up until it just passes Turn_CD_Full, then resets and the sideways sign
		// flips. With Turn_CD_Full at 1, the push changes side about once a second.
		if (Turn_CD <= Turn_CD_Full) {
			Turn_CD += Time.deltaTime;
		}

		if (Turn_CD > Turn_CD_Full) {
			Turn_CD = 0f;

			De_Dir *= -1;
		}

		Velocity = RIGID.velocity;

		if (Dir == 0 || Dir == 2) {
			RIGID.AddForce(new Vector2(Speed * De_Dir, 0f) * Time.deltaTime);
		}
		else {
			if (Dir == 1) {
				RIGID.AddForce(new Vector2(0f, Speed * De_Dir) * Time.deltaTime);
			}
		}
	}

	public void Make_Damage(int Damage) {
		HP -= Damage;

		if (HP <= 0f) {
			if (Pool_BlueExplo1 == null) {
				Pool_BlueExplo1 = GameObject.Find("SwimmingPool_BlueExplo1").GetComponent<ObjectPool>();
			}

			if (Pool_BlueExplo2 == null) {
				Pool_BlueExplo2 = GameObject.Find("SwimmingPool_BlueExplo2").GetComponent<ObjectPool>();
			}

			if (Pool_Cropse == null) {
				Pool_Cropse = GameObject.Find("SwimmingPool_Cropse").GetComponent<ObjectPool>();
			}

			Pool_Cropse.GetOne(My_Transform.position, My_Transform.rotation, new Vector3(1f, 1f, 9f));
			Dropping_Gem(Drop_Gem);
			Pool_BlueExplo1.GetOne(My_Transform.position, Quaternion.Euler(0f, 0f, Random.Range(0, 360)), Vector3.one);
			Pool_BlueExplo2.GetOne(My_Transform.position, Quaternion.Euler(0f, 0f, Random.Range(0, 360)), Vector3.one);

			// The combo only counts if the killing hit did not overshoot by 10 or more. For
			// example, HP 5 hit for 12 ends at -7 and counts, but hit for 20 ends at -15 and does
			// not.
			if (HP > -10f) {
				Player_ComboSystem.Combo_Count++;
				Player_ComboSystem.Stop_Count = true;
			}

			Pool.PutBack(gameObject);
		}
	}

	public void Dropping_Gem(int HowMany) {
		if (Pool_Gem == null) {
			Pool_Gem = GameObject.Find("SwimmingPool_Gem").GetComponent<ObjectPool>();
		}

		// Splits the amount into large gems worth 10 and small gems worth 2. For example, 27 gives
		// 2 large and 7/2 = 3 small, and the odd unit drops nothing.
		int Gem_X2 = HowMany / 10;
		int Gem_X1 = (HowMany % 10) / 2;

		for (int i=Gem_X2; i>0; i--) {
			Pool_Gem.GetOne(transform.position, Quaternion.identity, new Vector3(2f, 2f, 2f));
		}

		for (int i=Gem_X1; i>0; i--) {
			Pool_Gem.GetOne(transform.position, Quaternion.identity, Vector3.one);
		}
	}
}
