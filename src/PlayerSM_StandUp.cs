/*
 * Re-enables player control whenever the animator leaves this state.
 */
using UnityEngine;

public class PlayerSM_StandUp : StateMachineBehaviour
{
    private void OnStateExit(Animator ANIME, AnimatorStateInfo info)
    {
        Player_Control.ABLE = true;
    }
}
