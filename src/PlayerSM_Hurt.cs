/*
 * Entering the hurt animation state sets Muteki_ING and disables player control. Leaving it
 * re-enables control but leaves Muteki_ING set.
 */
using UnityEngine;

public class PlayerSM_Hurt : StateMachineBehaviour
{
    private void OnStateEnter(Animator ANIME, AnimatorStateInfo info)
    {
        Player_Muteki.Muteki_ING = true;
        Player_Control.ABLE = false;
    }

    private void OnStateExit(Animator ANIME, AnimatorStateInfo info)
    {
        Player_Control.ABLE = true;
    }
}
