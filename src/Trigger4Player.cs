/*
 * Marks the player as inside this trigger zone. While the player overlaps it,
 * Player_Control.MaKaSeTe stays true and IS_LAND_Static stays false. If an AudioSource is
 * assigned, it takes over from the main camera's audio until the player leaves.
 */
using UnityEngine;

public class Trigger4Player : MonoBehaviour
{
    private AudioSource AS;
    public AudioSource My_AS;

    private void Start()
    {
        AS = GameObject.Find("Main_Camera").GetComponent<AudioSource>();
    }

    private void OnTriggerEnter2D(Collider2D COL)
    {
        if (COL.gameObject.tag == "Player")
        {
            if (My_AS != null)
            {
                AS.Pause();
                My_AS.Play();
            }
            Player_Control.MaKaSeTe = true;
            Player_Control.IS_LAND_Static = false;
        }
    }

    private void OnTriggerStay2D(Collider2D COL)
    {
        if (COL.gameObject.tag == "Player")
        {
            // These flags are reasserted every frame the player stays inside. MaKaSeTe being true
            // halts combo decay in Player_ComboSystem.
            Player_Control.MaKaSeTe = true;
            Player_Control.IS_LAND_Static = false;
        }
    }

    private void OnTriggerExit2D(Collider2D COL)
    {
        if (COL.gameObject.tag == "Player")
        {
            if (My_AS != null)
            {
                AS.Play();
                My_AS.Pause();
            }
            // IS_LAND_Static is left false on exit, and the main camera audio resumes only when
            // My_AS is assigned.
            Player_Control.MaKaSeTe = false;
        }
    }
}
