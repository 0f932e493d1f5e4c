/*
 * Makes a platform trail the player along the level's axis and hurt them on contact. Start reads
 * Level_Manager.Level_Direction once. Update keeps the platform at most Distance behind the player
 * while they are within 6 units across that axis, and destroys it once they are over 100 apart
 * across it. A collision launches the player and, unless they are invincible or Save is set, costs
 * one HP, refreshes the UI and shakes the camera.
 */
using UnityEngine;

public class Chase_Platform : MonoBehaviour {
	private Transform My_Transform;
	private Transform Player_Transform;
	private Player_Control PC;
	private UI_Manager HayUI;
	private Camera_Follow CF;
	public int Dir;
	public float Distance;
	public float Pon_Force;
	public bool Save;

	void Start () {
		My_Transform = transform;
		Player_Transform = FindObjectOfType<Player_Control>().transform;
		PC = FindObjectOfType<Player_Control>();
		HayUI = FindObjectOfType<UI_Manager>();
		CF = FindObjectOfType<Camera_Follow>();
		Dir = Level_Manager.Level_Direction;
	}

	void Update () {
		if(Dir == 1){
			if(Player_Transform.position.x > My_Transform.position.x + Distance && Player_Transform.position.y > My_Transform.position.y - 6 && Player_Transform.position.y < My_Transform.position.y + 6){
				// E.g. with Distance 5, the platform at x 0 and the player at x 7, the platform
				// jumps to x 2.
				My_Transform.position = new Vector3(Player_Transform.position.x - Distance , My_Transform.position.y , My_Transform.position.z);
			}
			if(Mathf.Abs(Player_Transform.position.y - My_Transform.position.y) > 100){
				Destroy(gameObject);
			}
		} else if(Dir == 2){
			if(Player_Transform.position.y > My_Transform.position.y + Distance && Player_Transform.position.x > My_Transform.position.x - 6 &&Player_Transform.position.x < My_Transform.position.x + 6){
				My_Transform.position = new Vector3(My_Transform.position.x , Player_Transform.position.y - Distance , My_Transform.position.z);
			}
			if(Mathf.Abs(Player_Transform.position.x - My_Transform.position.x) > 100){
				Destroy(gameObject);
			}
		}
	}
		
	void OnCollisionEnter2D(Collision2D COL){
		if(COL.gameObject.tag == "Player"){
			if(Dir == 1){
				// Direction 1 pushes the player forward and slightly up; directions 0 and 2 push
				// straight up.
				Player_Control.RIGID.velocity = new Vector3(Pon_Force , Pon_Force*0.3f , 0);
			} else if(Dir == 0 || Dir ==2){
				Player_Control.RIGID.velocity = new Vector3(0 , Pon_Force , 0);
			}
			if(!Player_Muteki.Muteki_ING && !Save){
				PC.HP_Change(-1);
				HayUI.HP_Refresh(false);
				HayUI.ScreenLight_Refresh(true);
				Player_Control.ANIME.Play("Rote_Hurt");
				Player_Muteki.Count_RunOnce = true;
				CF.SendMessage("Camera_Shock");
			}
		}
	}
}
