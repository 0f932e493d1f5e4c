/*
 * Fills one section with randomly chosen ground pieces and enemies when SPAWN_GROUND is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class Ground_Spawn : MonoBehaviour {

	public List<Transform> Spawn_Ground = new List<Transform>(8);
	public List<GameObject> Ground = new List<GameObject>(4);
	public List<Transform> Spawn_Enermy = new List<Transform>(3);
	public List<GameObject> Enermy = new List<GameObject>(2);

	public void SPAWN_GROUND(){
		for(int i = 0 ; i < 8 ; i ++){
			int Random_Time = UnityEngine.Random.Range(0,15);
			// Rolls of 0-3, 4 chances in 15, pick that Ground prefab, so four prefabs and eight
			// spawn points are needed.
			if(Random_Time < 4){
				GameObject Piece = Instantiate(Ground[Random_Time] , Spawn_Ground[i].position , Quaternion.identity);
				Piece.transform.SetParent(this.transform);
				Vector2 Scale_Temp = Piece.transform.localScale;
				// Flips the piece to match the spawn point's x-scale sign.
				Scale_Temp.x *= Mathf.Sign(Spawn_Ground[i].localScale.x);
				Piece.transform.localScale = Scale_Temp;
			}
		}
		for(int i = 0 ; i < 3 ; i ++){
			int Random_Time = UnityEngine.Random.Range(0 , 6);
			// Each enemy point has a 1 in 6 chance to spawn one of two unparented prefabs.
			if(Random_Time == 1){
				int Enermy_Now = UnityEngine.Random.Range(0 , 2);
				Instantiate(Enermy[Enermy_Now] , Spawn_Enermy[i].position , Quaternion.identity);
			}
		}
	}
}
