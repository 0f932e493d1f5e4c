/*
 * Keeps the shelter camera on the player's x, clamped between LimitX_1 and LimitX_2 in local
 * space, at a fixed local y of LimitY.
 */
using UnityEngine;

public class Shelter_Camera : MonoBehaviour {

    Transform Player_Transform;
    Transform My_Transform;
    public float LimitY;

    public Transform Story;
    public Transform Shop;

    public float LimitX_1;
    public float LimitX_2;

    public bool ChangeRot;

	// Use this for initialization
	void Start () {
        Player_Transform = FindObjectOfType<Player_Control>().transform;
        My_Transform = transform;

        // Going up (direction 2) with ChangeRot set, the camera and the Story and Shop children
        // are turned 180 degrees.
        if(Level_Manager.Level_Direction == 2 && ChangeRot)
        {
            My_Transform.rotation = Quaternion.Euler(0, 0, 180);
            Story.localRotation = Quaternion.Euler(0, 0, 180);
            Shop.localRotation = Quaternion.Euler(0, 0, 180);
        }

	}
	
	// Update is called once per frame
	void Update () {
        My_Transform.position = new Vector3(Player_Transform.position.x, My_Transform.position.y, My_Transform.position.z);

        // For example, limits of -4 and 4 with a local x of 6 give 4.
        float x = Mathf.Clamp(My_Transform.localPosition.x, LimitX_1, LimitX_2);
        My_Transform.localPosition = new Vector3(x, LimitY, My_Transform.localPosition.z);
	}
}
