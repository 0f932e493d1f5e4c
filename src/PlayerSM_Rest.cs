/*
 * Disables player control when the animator enters this state. Nothing here re-enables it.
 */
using UnityEngine;

public class PlayerSM_Rest : StateMachineBehaviour
{
    private void OnStateEnter(Animator ANIME, AnimatorStateInfo info)
    {
        Player_Control.ABLE = false;
    }
}
