/*
 * Handles the player entering this trigger: toggles My_AS, moves the player to Spawn, switches
 * between the follow camera and Shelter_Camera as Enter_or_Exit says, may launch the player
 * upward, and refreshes the UI light. The player, camera and UI are looked up once in Start, so
 * those objects must exist by then.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level_EnterShelter : MonoBehaviour {

    public Transform Spawn;

    public bool Jump;
    public float Jump_Force;

    public GameObject Shelter_Camera;

    Camera_Follow CAMERA;
    Transform Player_Transform;
    Rigidbody2D RIGID;

    UI_Manager HayUI;
    public bool Enter_or_Exit;//Exit if false

    public AudioSource My_AS;

	// Use this for initialization
	void Start () {
        CAMERA = FindObjectOfType<Camera_Follow>();
        Player_Transform = FindObjectOfType<Player_Control>().transform;
        RIGID = FindObjectOfType<Player_Control>().GetComponent<Rigidbody2D>();
        HayUI = FindObjectOfType<UI_Manager>();

    }

    void OnTriggerEnter2D(Collider2D COL)
    {
        GameObject Obj = COL.gameObject;
        if(Obj.tag == ("Player"))
        {
            // Each entry flips the sound: it starts if silent and pauses if playing.
            if (!My_AS.isPlaying)
                My_AS.Play();
            else if (My_AS.isPlaying)
                My_AS.Pause();

            Player_Transform.position = Spawn.position;

            if(Enter_or_Exit)
            {
                CAMERA.enabled = false;
                Shelter_Camera.SetActive(true);
            }
            else
            {
                CAMERA.enabled = true;
                Shelter_Camera.SetActive(false);
            }

            if(Jump)
            {
                // This replaces the whole velocity, so any horizontal motion is zeroed.
                RIGID.velocity = new Vector3(0, Jump_Force, 0);
            }

            HayUI.ScreenLight_Refresh(false);
        }
        
    }
}
