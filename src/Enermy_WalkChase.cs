/*
 * Drives a pooled ground enemy that walks toward the player and, when killed, leaves effects and
 * gems and returns itself to its pool. Update pushes it horizontally toward the player and faces
 * it that way. Draw refills HP on each reuse. Make_Damage finds the effect, corpse and gem pools
 * by name on the first death and reuses them afterwards.
 */
using UnityEngine;

public class Enermy_WalkChase : MonoBehaviour {

	[Header("敵人基本體質")]
	public float Speed;//移動速度
	public float Speed_Max;//最大速度
	public float HP_Full;
	public float HP;
	public int Drop_Gem;//掉寶石數量
	[Header("Special")]
	[Header("")]
	private Transform My_Transform;
	private Transform Player_Transform;
	private Rigidbody2D RIGID;
	private Vector3 Velocity;
	private ObjectPool Pool_Gem;
	private ObjectPool Pool;
	private ObjectPool Pool_BlueExplo1;
	private ObjectPool Pool_BlueExplo2;
	private ObjectPool Pool_Cropse;

	void Start () {
		My_Transform = transform;
		Player_Transform = FindObjectOfType<Player_Control>().transform;
		RIGID = GetComponent<Rigidbody2D>();
		Pool = GameObject.Find("SwimmingPool_Enermy_WalkChase").GetComponent<ObjectPool>();
	}
	void Update (){
		Move();//移動
		// Mathf.Sign gives 1 when the x positions are equal, so the x scale is then 1.
		My_Transform.localScale = new Vector3(Mathf.Sign (Player_Transform.position.x - My_Transform.position.x),1,1);
	}
	public void Move(){//移動
		//依玩家所在左右加力
		RIGID.AddForce (new Vector2 (Speed * Time.deltaTime * Mathf.Sign (Player_Transform.position.x - My_Transform.position.x) , 0));
		//上限值
		if(RIGID.velocity.magnitude > Speed_Max){
		RIGID.velocity = RIGID.velocity.normalized * Speed_Max;
		}
	}
	public void Draw(){//由生成器出生後執行
		HP = HP_Full;//HP復原
	}

	public void Make_Damage(int Damage){//受到傷害
		HP -= Damage;//HP減傷害
		if(HP <= 0){//HP<=0判斷
			if(Pool_BlueExplo1 == null){
				Pool_BlueExplo1 = GameObject.Find("SwimmingPool_BlueExplo1").GetComponent<ObjectPool>();//Find池1
			}
			if(Pool_BlueExplo2 == null){
				Pool_BlueExplo2 = GameObject.Find("SwimmingPool_BlueExplo2").GetComponent<ObjectPool>();//Find池2
			}
			if(Pool_Cropse == null){
				Pool_Cropse = GameObject.Find("SwimmingPool_Cropse").GetComponent<ObjectPool>();//Find屍體池
			}
			Pool_Cropse.GetOne(My_Transform.position , My_Transform.rotation , new Vector3(1 , 1, 15));//取屍體 (位置 , 角度 , 大小(固定層數))
			Dropping_Gem(Drop_Gem);//掉寶石
			Pool_BlueExplo1.GetOne(My_Transform.position , Quaternion.Euler(0 , 0 , Random.Range(0 , 360)) , Vector3.one);//取爆1 (位置 , 角度(隨機) , 大小(預設))
			Pool_BlueExplo2.GetOne(My_Transform.position , Quaternion.Euler(0 , 0 , Random.Range(0 , 360)) , Vector3.one);//取爆2 (位置 , 角度(隨機) , 大小(預設))
			// Only kills whose final hit leaves HP above -10 add to the combo; e.g. 3 HP hit for
			// 20 ends at -17 and does not count.
			if(HP >  -10){//試除決定性傷害
				Player_ComboSystem.Combo_Count ++;//連擊數 + 1
				Player_ComboSystem.Stop_Count = true;
			}
			Pool.PutBack(gameObject);//丟回池子
		}
	}
	public void Dropping_Gem(int HowMany){
		if(Pool_Gem == null){//Find寶石池
			Pool_Gem = GameObject.Find("SwimmingPool_Gem").GetComponent<ObjectPool>();//Find池
		}
		#region 放寶石
		// E.g. 27 gives 2 big gems at scale 2 and 3 small ones; Gem_Bouncing values scale-2 gems
		// at five times a small gem, so 27 returns 26 at the lowest combo tier.
		int Big = HowMany / 10;//放幾個大寶石
		int Small = (HowMany % 10)/2;//放幾個小寶石
		for(int i = Big ; i > 0 ; i --){
			Pool_Gem.GetOne(transform.position, Quaternion.identity ,  new Vector3(2 , 2 ,2));//位置 , 角度 , 大小	
		}
		for(int i = Small ; i > 0 ; i --){
			Pool_Gem.GetOne(transform.position  , Quaternion.identity , Vector3.one);			
		}													
		#endregion
	}
}
