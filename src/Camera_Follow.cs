/*
 * Moves and turns the camera each physics step to follow the player. FixedUpdate eases the z
 * rotation toward the static Rot_Target, then picks a target position by
 * Level_Manager.Level_Direction: whether the player is within 3 units of the static Limit_CameraX
 * or Limit_CameraY decides which axis is locked and which follows. The position is then eased with
 * SmoothDamp. Camera_Shock adds a one-off jolt on top.
 */
using UnityEngine;

public class Camera_Follow : MonoBehaviour {
	public float Rot;
	public static float Rot_Target;
	public float SmoothTime;//平滑轉換攝影機用到的
	public float TurnTime;
	Vector3 Move_Velocity = Vector3.zero;//平滑轉換攝影機用到的
	private float Rot_Velocity;
	private Transform My_Transform;
	private Transform Player_transform;
	public float Camera_X;
	public float Camera_Y;
	public float Camera_Z;
	public static float Limit_CameraX;
	public static float Limit_CameraY;
	public float Shock_Times;

	void Start(){
		// Forces a portrait 1080 by 1920 full-screen resolution when the camera starts.
		Screen.SetResolution(1080, 1920, true);
		Player_transform = FindObjectOfType<Player_Control>().transform;
		My_Transform = transform;
		Limit_CameraX = 0;
		Limit_CameraY = 0;
		Rot_Target = 0;
	}

    void FixedUpdate(){
		// Rot_Velocity carries SmoothDamp's angular velocity across steps, and TurnTime sets
		// roughly how long reaching Rot_Target takes.
		Rot = Mathf.SmoothDamp(My_Transform.eulerAngles.z , Rot_Target , ref Rot_Velocity , TurnTime);
		My_Transform.rotation = Quaternion.Euler(0 , 0 , Rot);
		// Any other Level_Direction leaves Camera_X and Camera_Y at their last values.
		switch(Level_Manager.Level_Direction){
		case(0)://橫移
			if(Player_transform.position.x > Limit_CameraX - 3 && Player_transform.position.x < Limit_CameraX + 3){//讓在6公尺寬的視窗能放到玩家
												//->玩家進入邊界區才進去判斷
				if(!Level_Manager.BossBattle){//魔王戰則否
					Camera_X = Limit_CameraX;//顯示只有一個畫面大小寬度
					Camera_Y = Player_transform.position.y - 1.5f;
				}else{//魔王戰
					Camera_X = Limit_CameraX;//顯示只有一個畫面大小寬度
					Camera_Y = Player_transform.position.y + 1.2f;
				}
			} else {//玩家不在邊界區
				Camera_X = Player_transform.position.x + 1.3f;//讓畫面跟著玩家
				Camera_Y = (Player_transform.position.y) ;
				// Keeps the camera within 0.8 of Limit_CameraY; e.g. a limit of 10 with the player
				// at 12 gives 10.8.
				Camera_Y = Mathf.Clamp(Camera_Y , Limit_CameraY - 0.8f , Limit_CameraY + 0.8f);//固定動作範圍遊戲性
			}
			break;
		case(1)://直轉
			// Vertical mode inverts the test: inside the band the camera leads the player
			// horizontally, and outside it x locks to Limit_CameraX.
			if(Player_transform.position.y > Limit_CameraY - 3 && Player_transform.position.y < Limit_CameraY + 3){
				Camera_X = Player_transform.position.x + 1.3f;//讓畫面跟著玩家
				Camera_Y = (Player_transform.position.y) ;
				Camera_Y = Mathf.Clamp(Camera_Y , Limit_CameraY - 0.8f , Limit_CameraY + 0.8f);//固定動作範圍遊戲性
			} else {
				Camera_X = Limit_CameraX;//顯示只有一個畫面大小寬度
				Camera_Y = Player_transform.position.y;
			}
			break;
		case(2)://橫移 *第二關
			if(Player_transform.position.x > Limit_CameraX - 3 && Player_transform.position.x < Limit_CameraX + 3){//讓在6公尺寬的視窗能放到玩家
												//->玩家進入邊界區才進去判斷
					Camera_X = Limit_CameraX;//顯示只有一個畫面大小寬度
					Camera_Y = Player_transform.position.y + 1.5f;
			} else {//玩家不在邊界區
				Camera_X = Player_transform.position.x + 1.3f;//讓畫面跟著玩家
				Camera_Y = (Player_transform.position.y) ;
				Camera_Y = Mathf.Clamp(Camera_Y , Limit_CameraY - 0.8f , Limit_CameraY + 0.8f);//固定動作範圍遊戲性
			}
			break;
		}
		// Move_Velocity holds SmoothDamp's velocity between calls and must persist across frames for
		// the motion to stay smooth.
		My_Transform.position = Vector3.SmoothDamp(My_Transform.position , new Vector3(Camera_X , Camera_Y , Camera_Z) , ref Move_Velocity , SmoothTime);//平滑移動攝影機
	}
	public void Camera_Shock(){
		float moveX = UnityEngine.Random.Range(-1f , 1f);
		float moveY = UnityEngine.Random.Range(-1f , 1f);
		// Jumps the camera Shock_Times units in a random direction, and the next FixedUpdate eases
		// it back toward its target.
		this.transform.Translate(new Vector3(moveX , moveY , 0).normalized * Shock_Times);
	}
}
