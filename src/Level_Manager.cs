/*
 * Holds level state as statics that other scripts read, resets that state in Awake, and in Update
 * rolls progress forward once Level_Progress reaches Level_HowMuch.
 */
using UnityEngine;

public class Level_Manager : MonoBehaviour {

    public static ushort Level_Progress_ARY = 1;
    public static ushort Level_Direction = 0;
    public static ushort Level = 1;
    public static ushort Level_Progress;
    public static ushort Level_Change;
    public static bool[] Selled_Item = new bool[8];

    public ushort P;
    public ushort Dir;
    public ushort Change;


    public ushort Level_HowMuch;
    public static bool BossBattle;

	// Use this for initialization
	void Awake () {
        Event_System.Story_Progress = 0;
        Event_System.Selled_HowMuch = 0;

        BossBattle = false;

        Level = 1;
        Level_Progress = 0;
        Level_Change = 0;
        Level_Direction = 0;
        Level_Progress_ARY = 1;

        // Clears all eight sold-item slots.
        for (int i = 0; i < 8; i++)
        {
            Selled_Item[i] = false;
        }

        Spawn_Wall.Hajime = false;

        
        
	}
	
	// Update is called once per frame
	void Update () {
	    // With Level_HowMuch 5, at Level 1, ARY 3 and progress 5, ARY becomes 4, which is past 3,
	    // so Level becomes 2 and ARY returns to 1. Level_Change is set to 2 on every rollover. A
	    // Level_HowMuch of 0 makes this fire every frame.
	    if(Level_Progress >= Level_HowMuch)
        {
            Level_Change = 2;
            Level_Progress_ARY++;
            Level_Progress = 0;
            if(Level_Progress_ARY > 3)
            {
                Level++;
                Level_Progress_ARY = 1;
            }
            
        }
	}
}
