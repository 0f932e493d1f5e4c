/*
 * Controls an enemy that keeps turning to face the player and can fire a damage ball while being
 * knocked back away from the player. Start finds the player, the Rigidbody2D, the projectile pool
 * and the enemy's own pool. Update only re-aims. Shoot spawns a ball from the projectile pool
 * along the current rotation and then overwrites the body's velocity. Make_Damage handles death
 * the same way the other enemies do: it spawns a corpse, gems and explosions, may add to the
 * combo, and returns the object to its pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enermy_ShootForce : MonoBehaviour {
	[Header("敵人基本體質")]
	public float Speed;

	public float HP_Full;
	public float HP;

	public int Drop_Gem;

	[Header("Special")]
	public float Shoot_Speed;

	[Header("")]
	Transform My_Transform;
	Transform Player_Transform;
	Rigidbody2D RIGID;

	Vector3 Velocity;

	ObjectPool Pool_Gem;
	ObjectPool Pool_DmgBall;
	ObjectPool Pool;
	ObjectPool Pool_BlueExplo1;
	ObjectPool Pool_BlueExplo2;
	ObjectPool Pool_Cropse;

	// Use this for initialization
	void Start () {
		My_Transform = transform;
		// Assumes a Player_Control exists when this enemy starts; the transform is cached and read
		// every frame by Face and Shoot.
		Player_Transform = FindObjectOfType<Player_Control>().transform;
		RIGID = GetComponent<Rigidbody2D>();
		Pool_DmgBall = GameObject.Find("SwimmingPool_DmgBall").GetComponent<ObjectPool>();
		Pool = GameObject.Find("SwimmingPool_Enermy_ShootForce").GetComponent<ObjectPool>();
	}

	// Update is called once per frame
	void Update () {

		Face();
	}

	public void Draw() {
		HP = HP_Full;
	}

	void Face() {
		// Atan2 of the offset from the player, given x before y and then negated and shifted by
		// 180, points the local up axis at the player. For example, with the player directly
		// below, atan2(0, +) is 0 and the angle is 180. With the player directly to the right,
		// atan2(-, 0) is -90 degrees and the angle is 270.
		My_Transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(My_Transform.position.x - Player_Transform.position.x, My_Transform.position.y - Player_Transform.position.y) / Mathf.PI * -180f + 180f);
	}

	void Shoot() {
		// Shoot_Speed goes to the pool in the z slot of the scale vector, with 0.125 for x and y.
		Pool_DmgBall.GetOne(My_Transform.position, My_Transform.rotation, new Vector3(0.125f, 0.125f, Shoot_Speed));
		// Sets the velocity away from the player, a recoil of Speed.
		Velocity = (My_Transform.position - Player_Transform.position).normalized * Speed;
		RIGID.velocity = Velocity;
	}

	public void Make_Damage(int Damage) {
		HP -= Damage;

		// Pools for the corpse and the explosions are found on the first death and kept after
		// that.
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

			Pool_Cropse.GetOne(My_Transform.position, My_Transform.rotation, new Vector3(1f, 1f, 11f));
			Dropping_Gem(Drop_Gem);
			Pool_BlueExplo1.GetOne(My_Transform.position, Quaternion.Euler(0f, 0f, Random.Range(0, 360)), Vector3.one);
			Pool_BlueExplo2.GetOne(My_Transform.position, Quaternion.Euler(0f, 0f, Random.Range(0, 360)), Vector3.one);

			// The combo goes up only when the final HP is still above -10.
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

		// For example, 34 gives three size-2 gems and (4)/2 = 2 size-1 gems.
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
