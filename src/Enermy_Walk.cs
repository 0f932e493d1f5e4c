/*
 * Moves a walking enemy that patrols ground and turns around at ledges or when it is stopped.
 * Start caches the transform, the Rigidbody2D and the enemy's own pool. Each frame, Update
 * advances the turn cooldown, probes two ground-checker points against the Ground layer, then
 * calls Move. Move sets the horizontal speed from the facing sign and may flip that sign.
 * Make_Damage handles death with a corpse, gems, explosions, a possible combo and a return to the
 * pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enermy_Walk : MonoBehaviour {
	[Header("敵人基本體質")]
	public float Speed;

	public float HP_Full;
	public float HP;

	public int Drop_Gem;

	public bool Is_Land_1;
	public bool Is_Land_2;

	/// <summary>
	/// The cooldown between turns stops the enemy from flipping on every frame while it still
	/// stands over a ledge or is still slow.
	/// </summary>
	public float Turn_CD;
	public float Turn_CD_Full;

	//Engine
	[Header("")]
	Transform My_Transform;
	Rigidbody2D RIGID;
	Vector3 Velocity;

	ObjectPool Pool_Gem;
	ObjectPool Pool;
	ObjectPool Pool_BlueExplo1;
	ObjectPool Pool_BlueExplo2;
	ObjectPool Pool_Cropse;

	[Header("Special")]
	public Transform[] Ground_Checker = new Transform[2];

	// Use this for initialization
	void Start () {
		My_Transform = transform;
		RIGID = GetComponent<Rigidbody2D>();
		Pool = GameObject.Find("SwimmingPool_Enermy_Walk").GetComponent<ObjectPool>();
	}
	
	// Update is called once per frame
	void Update () {

		if (Turn_CD <= Turn_CD_Full) {
			Turn_CD += Time.deltaTime;
		}

		// Each flag is true when a Ground-layer collider covers that checker point.
		Is_Land_1 = Physics2D.OverlapPoint(Ground_Checker[0].position, LayerMask.GetMask("Ground"));
		Is_Land_2 = Physics2D.OverlapPoint(Ground_Checker[1].position, LayerMask.GetMask("Ground"));

		Move();
	}

	public void Move() {
		Velocity = RIGID.velocity;

		// When both checkers agree (both on ground or both in the air), the x speed is set to
		// Speed times frame time in the facing direction. When exactly one is on ground, the
		// current x velocity is left as it is.
		if ((!Is_Land_1 && !Is_Land_2) || (Is_Land_1 && Is_Land_2)) {
			Velocity.x = Speed * Time.deltaTime * Mathf.Sign(My_Transform.localScale.x);
		}

		// Turns when exactly one checker finds ground, as at a ledge, or when the body's x speed
		// has dropped to 1 or less, as when it is blocked. Flipping the x scale reverses the
		// direction that the next frame's speed uses.
		if ((Is_Land_1 && (!Is_Land_2)) || ((!Is_Land_1) && Is_Land_2) || Mathf.Abs(RIGID.velocity.x) <= 1f) {
			if (Turn_CD > Turn_CD_Full) {
				Turn_CD = 0;
				My_Transform.localScale = new Vector3(My_Transform.localScale.x * -1f, My_Transform.localScale.y, 1f);
			}
		}

		// Only x was rewritten, so the y velocity from physics is written back unchanged.
		RIGID.velocity = Velocity;
	}

	public void Draw() {
		HP = HP_Full;
	}

	public void Make_Damage(int Damage) {
		HP -= Damage;

		// Pools are fetched on the first death and kept in the fields.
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

			Pool_Cropse.GetOne(My_Transform.position, My_Transform.rotation, new Vector3(1f, 1f, 14f));
			Dropping_Gem(Drop_Gem);
			Pool_BlueExplo1.GetOne(My_Transform.position, Quaternion.Euler(0f, 0f, Random.Range(0, 360)), Vector3.one);
			Pool_BlueExplo2.GetOne(My_Transform.position, Quaternion.Euler(0f, 0f, Random.Range(0, 360)), Vector3.one);

			// Overkill of 10 or more skips the combo increment.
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

		// For example, 40 gives four double-size gems and no normal ones.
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
