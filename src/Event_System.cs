/*
 * Runs a rest stop that is either a fire (Is_Fire) or a shop stand. Start rolls the stand's form:
 * a fire advances the static Story_Progress, while a shop becomes either a random stand offering
 * up to three items still unsold in Level_Manager's list or a fixed upgrade stand. The trigger
 * callbacks show the prompt and set Player_Control.Event_Trigger, and Update turns a jump press
 * inside the trigger into Rest or Shop. Shop_Int is the cursor shared by the arrow handlers and
 * Shop: 0 means leave and 1 to 3 map to slots 0 to 2.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;//讓輸入偵測包含手機控制器

public class Event_System : MonoBehaviour {

	private Transform My_Transform;
	private Transform Player_Transform;
	private Animator Player_ANIME;
	private Player_Control Player_C;
	private Animator ANIME;
	public Animator Story_ANIME;//故事ANIME
	public Animator Shop_ANIME;//商店ANIME
	public Animator Shop_Trigger;//商店觸發器ANIME
	public GameObject Collider4Player;
	public GameObject[] Event_Object;
	public SpriteRenderer Buroka_Fire;
	public SpriteRenderer Buroka_Shop;
	public SpriteRenderer DsSword;
	public bool Is_Fire;//是布囉卡
	public bool Is_Shop;//是要進商店玩的
	public bool Resting;//休息中
	public bool Is_First;//已首次休息
	public static int Story_Progress;//故事進度
	private SpriteRenderer SR;//未進觸發時不可視
	private Rigidbody2D Player_RIGID;//禁止玩家動
	private UI_Manager HayUI;
	public bool Shopping;//確認是否在商店行為中
	public int Shop_Int;//餵商店傳送Player選擇用
	public TextMesh Des_Text;//商品敘述
	public SpriteRenderer[] ANIME_Sprite;//匯入商店要放的商品圖
	public Sprite[] ItemSprite;//商店商品之圖
	public string[] ItemNamae;//點商品時會出現的名字, 敘述是ItemDes
	public int ItemPrice;//商品價錢
	[Multiline]
	public string[] ItemDes;//商品於寶石敘述後的敘述字串
	public bool[] Selled;//已賣出之商品
	public static int Selled_HowMuch;//計算已賣出商品數量
	public int[] SellingItem = new int[]{333 , 666 , 999};//販售中商品索引
	public int Draw_Times;//若剩餘商品數量小於3則以剩餘商品數量做為商品生成次數
	public Sprite[] UgSprite;//商品圖
	public string[] UgNamae;//點商品時會出現的名字, 敘述是UgPrice
	public int[] UgPrice;//永久商品價錢
//------------------------以上，為商店所用的宣告------------------------
	void Start () {
		My_Transform = transform;
		Player_Transform = FindObjectOfType<Player_Control>().transform;
		Player_ANIME = FindObjectOfType<Player_Control>().GetComponent<Animator>();
		Player_RIGID = FindObjectOfType<Player_Control>().GetComponent<Rigidbody2D>();
		Player_C = FindObjectOfType<Player_Control>();
		SR = GetComponent<SpriteRenderer>();
		HayUI = FindObjectOfType<UI_Manager>();

		//以下，商店運作
		for(int i=0; i<8; i++){
			// Copies eight sold flags, so Selled and Level_Manager.Selled_Item need at least eight
			// entries.
			Selled[i] = Level_Manager.Selled_Item[i];
		}
		if(!Is_Fire){//若不是布囉卡
			Event_Object[1].SetActive(true);//打開商店Collider
			if(Random.Range(0,10) == 0){
					Buroka_Shop.enabled = true;//變色
				}

			// One roll in three, and every shop once all eight items are sold, makes this the
			// fixed upgrade stand.
			if(Random.Range(0,3) == 0 || Selled_HowMuch >= 8){//隨機決定要否進商店
				Is_Shop = false;
			} else {
				Is_Shop = true;
			}
			if(Is_Shop){//商店狀態
				// Offers the smaller of the unsold count and 3; e.g. 6 sold leaves 2 draws, and
				// slots beyond Draw_Times are not assigned here.
				Draw_Times = 8 - Selled_HowMuch <= 3 ? 8 - Selled_HowMuch : 3;//生成次數
				for(int i=0; i<Draw_Times; i++){
					// Each retry loop ends only once it draws an index that is unsold and not
					// already offered, so at least Draw_Times such indices must exist within
					// ItemNamae.
					SellingItem[i] = Random.Range(0 , ItemNamae.Length);
					if(i == 0){
						while(Selled[SellingItem[i]]){
							SellingItem[i] = Random.Range(0 , ItemNamae.Length);
						}
					}else if(i == 1){
						while(SellingItem[i] == SellingItem[i-1] || Selled[SellingItem[i]]){
							SellingItem[i] = Random.Range(0 , ItemNamae.Length);
						}
					}else if(i == 2){
						while(SellingItem[i] == SellingItem[i-1] || SellingItem[i] == SellingItem[i-2] || Selled[SellingItem[i]]){
							SellingItem[i] = Random.Range(0 , ItemNamae.Length);
						}
					}
				}//生成用
				for(int i=0; i<Draw_Times; i++){//畫Sprite
					ANIME_Sprite[i].sprite = ItemSprite[SellingItem[i]];
				}
			} else {//永久狀態
				for(int i=0; i<3; i++){//畫Sprite
					SellingItem[i] = i;
					ANIME_Sprite[i].sprite = UgSprite[i];
				}
			}
		}else{//當在布囉卡時
			Event_Object[0].SetActive(true);//打開火堆Collider
			if(Random.Range(0,10) == 0){//Fire隨機出現
				Buroka_Fire.enabled = true;//Fire
			}
			if(Random.Range(0,20) == 0){
				DsSword.enabled = true;
			}
			// Counts fire stands started; Rest later passes this count to the story animator.
			Story_Progress++;//每次到布囉卡, Progress加1
		}
	}
	void OnTriggerStay2D(Collider2D COL){
		if(COL.gameObject.tag == "Player"){//碰撞到玩家
			SR.enabled = true;//UI出來
			Player_Control.Event_Trigger = true;//觸發儲存
		}
	}
	void OnTriggerExit2D(Collider2D COL){
		if(COL.gameObject.tag == "Player"){//碰撞到玩家
			SR.enabled = false;//隱藏UI
			Player_Control.Event_Trigger = false;//取消觸發儲存
		}
	}
	void Update () {
		//執行 - 休息 & 購物
		if(CrossPlatformInputManager.GetButtonDown("Jump") || Input.GetKeyDown(KeyCode.Space)){//輸入偵測
			// SR, this spot's prompt, shows only while the player is in this spot's own trigger.
			if(Player_Control.Event_Trigger && SR.enabled){//在觸發區內
				// Compares x scales exactly, so a mirrored or resized player will not trigger the
				// stand.
				if(Player_Transform.localScale.x == My_Transform.localScale.x){//有面向觸發
					if(Is_Fire){//偵測為布囉卡
						Rest();
					} else {//是一般事件
						Shop();
					}
				}
			}
			
		}

		//選擇 - 左移
		if(CrossPlatformInputManager.GetButtonDown("Left") || Input.GetKeyDown(KeyCode.LeftArrow)){
			if(Shopping){
				Shop_Int--;
				// The cursor wraps: from 0, Left goes to 3, and from 3, Right returns to 0.
				if(Shop_Int < 0){
					Shop_Int = 3;
				}
				Shop_ANIME.SetInteger("Which" , Shop_Int);
				if(Shop_Int == 0){
					Des_Text.text = "Leave";
				}else if(Is_Shop){//隨機商店
					// A null sprite marks a slot already bought at this stand.
					if(ANIME_Sprite[Shop_Int-1].sprite == null){
						Des_Text.text = "sold out";
					} else {
						// The same description text is built in the Right handler and in Shop, so
						// a format change must be made in all three places.
						Des_Text.text = ItemNamae[SellingItem[Shop_Int-1]] + " " + ItemPrice + "S" + ItemDes[SellingItem[Shop_Int-1]];
					}
				} else {//永久商店
					Des_Text.text = UgNamae[Shop_Int-1] + '\n' + UgPrice[Shop_Int-1] + "S";
				}
			}
		}

		//選擇 - 右移
		if(CrossPlatformInputManager.GetButtonDown("Right") || Input.GetKeyDown(KeyCode.RightArrow)){
			if(Shopping){
				Shop_Int++;
				if(Shop_Int > 3){
					Shop_Int = 0;
				}
				Shop_ANIME.SetInteger("Which" , Shop_Int);
				if(Shop_Int == 0){
					Des_Text.text = "Leave";
				} else if(Is_Shop){//隨機商店
					if(ANIME_Sprite[Shop_Int-1].sprite == null){
						Des_Text.text = "sold out";
					} else {
						Des_Text.text = ItemNamae[SellingItem[Shop_Int-1]] + " " + ItemPrice + "S" + ItemDes[SellingItem[Shop_Int-1]];
					}
				} else {//永久商店
					Des_Text.text = UgNamae[Shop_Int-1] + '\n' + UgPrice[Shop_Int-1] + "S";
				}
			}
		}
	}
	private void Shop(){//購物
		if(!Shopping){//非購物狀態
			// Enabling Collider4Player and zeroing velocity hold the player still until the stand
			// is left.
			Collider4Player.SetActive(true);//讓Player停下來
			Player_RIGID.velocity = Vector3.zero;//讓Player停下來
			Shop_ANIME.Play("Select_1");//呼出購物視窗
			Shop_ANIME.SetInteger("Which" , 1);//選中Cursor1
			Shop_Int = 1;
			if(Is_Shop){//隨機商店
				if(ANIME_Sprite[0].sprite != null){
					Des_Text.text = ItemNamae[SellingItem[Shop_Int-1]] + " " + ItemPrice + "S" + ItemDes[SellingItem[Shop_Int-1]];
				} else {
					Des_Text.text = "sold out";
				}
			}else {//永久商店
				Des_Text.text = UgNamae[Shop_Int-1] + '\n' + UgPrice[Shop_Int-1] + "S";
			}
			Shopping = true;
		} else {//購物狀態
			if(Shop_Int == 0){//離開
				Shop_ANIME.Play("Idle");//離開Cursor
				Shopping = false;
				Collider4Player.SetActive(false);//讓Player移動
			} else if(ANIME_Sprite[Shop_Int-1].sprite != null && Is_Shop && ItemPrice <= Player_Status.Gem_Have){//隨機商店
					Selled[SellingItem[Shop_Int-1]] = true;//設定Bool儲存
					// Marks the item in the stored state itself, which other stands' copies don't
					// overwrite.
					Level_Manager.Selled_Item[SellingItem[Shop_Int-1]] = true;//傳送給永久儲存
					ANIME_Sprite[Shop_Int-1].sprite = null;//移除Sprite
					Player_Status.Gem_Have -= ItemPrice;//扣寶石
					// The price is per stand: 10 becomes 20, then 40 for later buys here.
					ItemPrice *= 2;//下批貨漲價
					HayUI.GemKoRe_Refresh();
					Des_Text.text = "sold out";//暫時改字, 下次啟用時會恢復
					Shop_Trigger.SetTrigger("Buy");//關閉商品之Collider
					HayUI.ScreenLight_Refresh(false);
					if(SellingItem[Shop_Int-1] == 5){//血包
						Player_Status.Player_HP = Player_Status.Player_HP_Max;
						HayUI.HP_Refresh(true);
						SellingItem[Shop_Int-1] = 898;//設定為898, 若不設你買到之後會無限變回血包
					} else if(SellingItem[Shop_Int-1] == 6){//HP上限
						Player_Status.Player_HP_Max +=  2;//HP上限 + 2
						HayUI.HP_Refresh(true);//刷新顯示
						SellingItem[Shop_Int-1] = 898;//設定為898, 若不設你買到之後會無限變回此商品
					}
					// Feeds the Draw_Times and upgrade-stand checks in later stands' Start.
					Selled_HowMuch ++;
				}
			// This is a separate if, not part of the chain above; Shop_Int != 0 keeps
			// UgPrice[Shop_Int-1] from indexing -1 after the leave branch runs.
			if(!Is_Shop && Shop_Int != 0 && Player_Status.Gem_Have >= UgPrice[Shop_Int-1]){//永久商店
				switch(Shop_Int){
				default:break;
				case(1):
					Player_C.HP_Change(1);//增血
					break;
				case(2):
					Player_Control.Bullet_Max ++;//增子彈上限
					Player_Control.Bullet_Count ++;//同時子彈上限+1
					HayUI.AttackTime_Refresh();//顯示刷新
					break;
				case(3):
					Player_C.HP_Change(1);//增血
					Player_Control.Bullet_Max ++;//增子彈上限
					Player_Control.Bullet_Count ++;//同時子彈上限+1
					HayUI.AttackTime_Refresh();//顯示刷新
					break;
				}
				// Upgrade prices never change, so the same upgrade can be bought again while gems
				// last.
				Player_Status.Gem_Have -= UgPrice[Shop_Int-1];//扣寶石
				HayUI.GemKoRe_Refresh();//刷新顯示
				Shop_Trigger.SetTrigger("Buy");//Collider
				HayUI.ScreenLight_Refresh(false);
			}
		}
	}
	private void Rest(){//休息
		if(!Resting){//非休息狀態
			// Only the first rest at this stand restores two HP.
			if(!Is_First){
				Player_C.HP_Change(1);
				Player_C.HP_Change(1);//火填滿
				HayUI.ScreenLight_Refresh(false);
				Is_First = true;
			}
			Collider4Player.SetActive(true);//讓Player停下來
			Player_ANIME.Play("Rest");//休息動畫
			Player_RIGID.velocity = Vector3.zero;//Player急煞車
			Story_ANIME.Play("Story_1_1");//播放故事動畫初始狀態
			// Story_Progress picks which story line the animator plays after its first state.
			Story_ANIME.SetInteger("Progress" , Story_Progress);//依進度決定接著播哪句
			Resting = true;//身分轉換
		} else if(Story_ANIME.GetCurrentAnimatorStateInfo(0).IsTag("END")){//Tag = END 的動畫
			Stand_Up();
		} else {
			Story_ANIME.SetTrigger("Next");//下個故事對白
		}
	}
	/// <summary>
	/// Undoes Rest's setup: it plays the stand-up animation, clears Resting and disables
	/// Collider4Player so the player can move.
	/// </summary>
	public void Stand_Up(){//起身
		Player_ANIME.Play("StandUp");//Player起身
		Resting = false;//停止休息
		Collider4Player.SetActive(false);//關閉Collider4Player
	}
}
