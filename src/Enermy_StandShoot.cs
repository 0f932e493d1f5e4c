/*
 * Controls a stationary enemy that turns left or right to face the player and fires on a fixed
 * cooldown. Start caches the player, the projectile pool, the enemy's own pool and the Animator,
 * then calls Draw to fill HP. Each frame, Update mirrors the sprite toward the player and advances
 * Shoot_CD, calling Shoot once it passes Shoot_CD_Full. Shoot reads the mirrored scale to pick the
 * projectile's rotation. Make_Damage handles death with a corpse, gems, explosions, a possible
 * combo and a return to the pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enermy_StandShoot : MonoBehaviour {
	[Header("敵人基本體質")]
	public float HP_Full;
	public float HP;

	public int Drop_Gem;

	[Header("Special")]
	public Transform Shoot_Point;
	public float Shoot_Speed;

	public float Shoot_CD;
	public float Shoot_CD_Full;

	[Header("")]
	Transform My_Transform;
	Transform Player_Transform;

	ObjectPool Pool_Gem;
	ObjectPool Pool_DmgBall;
	ObjectPool Pool;
	ObjectPool Pool_BlueExplo1;
	ObjectPool Pool_BlueExplo2;
	ObjectPool Pool_Cropse;

	Animator ANIME;

	// Use this for initialization
	void Start () {
		My_Transform = transform;
		Player_Transform = FindObjectOfType<Player_Control>().transform;
		Pool_DmgBall = GameObject.Find("SwimmingPool_DmgBall").GetComponent<ObjectPool>();
		Pool = GameObject.Find("SwimmingPool_Enermy_StandShoot").GetComponent<ObjectPool>();
		ANIME = GetComponent<Animator>();

		Draw ();
	}

	// Update is called once per frame
	void Update () {

		Face();

		// The counter runs until it passes Shoot_CD_Full, then resets to zero and fires. The gap
		// between shots is therefore Shoot_CD_Full rounded up to the next frame.
		if (Shoot_CD <= Shoot_CD_Full) {
			Shoot_CD += Time.deltaTime;
		}

		if (Shoot_CD > Shoot_CD_Full) {
			Shoot_CD = 0f;
			Shoot();
		}
	}

	public void Draw() {
		HP = HP_Full;
	}

	void Face() {
		// The x scale becomes +1 when the player is to the left and -1 when the player is to the
		// right. Mathf.Sign returns 1 for zero, so a player at exactly the same x counts as left.
		My_Transform.localScale = new Vector3(Mathf.Sign(My_Transform.position.x - Player_Transform.position.x), My_Transform.localScale.y, 1f);
	}

	void Shoot() {
		// The rotation follows the mirrored x scale: 90 degrees when the scale is +1 and -90 when
		// it is -1. Shoot_Speed is passed in the z slot of the scale.
		Pool_DmgBall.GetOne(Shoot_Point.position, Quaternion.Euler(0f, 0f, 90f * My_Transform.localScale.x), new Vector3(0.25f, 0.25f, Shoot_Speed));
		ANIME.Play("Enermy_StandShoot_Shoot");
	}

	public void Make_Damage(int Damage) {
		HP -= Damage;

		// The death-effect pools are looked up only on the first death and cached after that.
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

			Pool_Cropse.GetOne(My_Transform.position, My_Transform.rotation, new Vector3(1f, 1f, 13f));
			Dropping_Gem(Drop_Gem);
			Pool_BlueExplo1.GetOne(My_Transform.position, Quaternion.Euler(0f, 0f, Random.Range(0, 360)), Vector3.one);
			Pool_BlueExplo2.GetOne(My_Transform.position, Quaternion.Euler(0f, 0f, Random.Range(0, 360)), Vector3.one);

			// The combo is credited only when HP ends above -10.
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

		// For example, 21 gives two large gems and (1)/2 = 0 small ones.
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
