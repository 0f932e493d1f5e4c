/*
 * Moves an enemy that chases the player through physics forces with a speed cap and handles its
 * death. Start caches the transform, the Rigidbody2D, the player's transform and the enemy's own
 * pool. Each frame, Move either clamps the speed or pushes toward the player. Make_Damage lowers
 * HP, and at zero or below it spawns a corpse, gems and explosions, may count a combo, and returns
 * the object to its pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enermy_Simple : MonoBehaviour {
	[Header("敵人基本體質")]
	public float Speed;
	public float Speed_Max;

	public float HP_Full;
	public float HP;

	public int Drop_Gem;

	[Header("Special")]
	[Header("")]
	Transform My_Transform;
	Transform Player_Transform;
	Rigidbody2D RIGID;

	ObjectPool Pool_Gem;
	ObjectPool Pool;
	ObjectPool Pool_BlueExplo1;
	ObjectPool Pool_BlueExplo2;
	ObjectPool Pool_Cropse;

	// Use this for initialization
	void Start () {
		My_Transform = transform;
		Player_Transform = FindObjectOfType<Player_Control>().transform;
		RIGID = GetComponent<Rigidbody2D>();
		Pool = GameObject.Find("SwimmingPool_Enermy_Simple").GetComponent<ObjectPool>();
	}

	// Update is called once per frame
	void Update () {

		Move ();
	}

	public void Move() {
		Vector2 Now_Speed = RIGID.velocity;

		// In a frame where the speed is over Speed_Max, the velocity is only rescaled to Speed_Max
		// in the same direction and no chasing force is added. The push resumes on the next frame
		// under the cap.
		if (Now_Speed.magnitude > Speed_Max) {
			RIGID.velocity = RIGID.velocity.normalized * Speed_Max;
		} else {
			// The offset to the player is normalized, so the force has a size of Speed times frame
			// time whatever the distance.
			RIGID.AddForce((Player_Transform.position - My_Transform.position).normalized * Speed * Time.deltaTime);
		}
	}

	public void Draw() {
		HP = HP_Full;
	}

	public void Make_Damage(int Damage) {
		HP -= Damage;

		// The effect pools are fetched by name on the first death and reused after that.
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

			Pool_Cropse.GetOne(My_Transform.position, My_Transform.rotation, new Vector3(1f, 1f, 12f));
			Dropping_Gem(Drop_Gem);
			Pool_BlueExplo1.GetOne(My_Transform.position, Quaternion.Euler(0f, 0f, Random.Range(0, 360)), Vector3.one);
			Pool_BlueExplo2.GetOne(My_Transform.position, Quaternion.Euler(0f, 0f, Random.Range(0, 360)), Vector3.one);

			// A kill that leaves HP at -10 or lower does not advance the combo.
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

		// For example, 9 gives no large gems and 9/2 = 4 small gems.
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
