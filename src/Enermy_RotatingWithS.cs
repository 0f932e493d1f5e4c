/*
 * Keeps an enemy spinning in place about its z axis and handles its death. Start caches the
 * transform and the enemy's own pool. Update turns the object by Speed degrees per second. Draw
 * refills HP. Make_Damage subtracts damage, and at zero or below it spawns a corpse, gems and two
 * randomly rotated explosions, then returns the object to its pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enermy_RotatingWithS : MonoBehaviour {
	[Header("敵人基本體質")]
	public float Speed;

	public float HP_Full;
	public float HP;

	public int Drop_Gem;

	[Header("Special")]
	[Header("")]
	Transform My_Transform;

	ObjectPool Pool_Gem;
	ObjectPool Pool;
	ObjectPool Pool_BlueExplo1;
	ObjectPool Pool_BlueExplo2;
	ObjectPool Pool_Cropse;

	// Use this for initialization
	void Start () {
		My_Transform = transform;
		Pool = GameObject.Find("SwimmingPool_Enermy_RotatingWithS").GetComponent<ObjectPool>();
	}

	// Update is called once per frame
	void Update () {

		Rotate();
	}

	void Rotate() {
		// Transform.Rotate takes degrees, so a Speed of 90 makes a quarter turn each second,
		// whatever the frame rate.
		My_Transform.Rotate(new Vector3(0f, 0f, Speed * Time.deltaTime));
	}

	public void Draw() {
		HP = HP_Full;
	}

	public void Make_Damage(int Damage) {
		HP -= Damage;

		// The effect pools are looked up by name on the first death only and cached in the fields
		// after that.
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

			Pool_Cropse.GetOne(My_Transform.position, My_Transform.rotation, new Vector3(1f, 1f, 10f));
			Dropping_Gem(Drop_Gem);
			Pool_BlueExplo1.GetOne(My_Transform.position, Quaternion.Euler(0f, 0f, Random.Range(0, 360)), Vector3.one);
			Pool_BlueExplo2.GetOne(My_Transform.position, Quaternion.Euler(0f, 0f, Random.Range(0, 360)), Vector3.one);

			// Only kills that leave HP above -10 add to the combo, so a hit that overshoots by 10
			// or more gives no combo credit.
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

		// For example, a HowMany of 15 gives one double-size gem and (5)/2 = 2 normal ones.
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
