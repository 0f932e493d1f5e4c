/*
 * Plays one of three clips on AS: Slash uses AC[0], Hurt AC[1] and Jump AC[2], each setting the
 * clip and restarting playback.
 */
using UnityEngine;

public class Player_Sound : MonoBehaviour {

    public AudioSource AS;

    public AudioClip[] AC;

	                                //clip [0] = slash
                                        //[1] hurt  
                                      //  [2]jump
	void Update () {
		
	}
    private void Slash()
    {
        // Swapping the clip and calling Play cuts off whatever AS was playing.
        AS.clip = AC[0];
        AS.Play();
    }

    private void Hurt()
    {
        AS.clip = AC[1];
        AS.Play();
    }

    private void Jump()
    {
        AS.clip = AC[2];
        AS.Play();
    }
}
