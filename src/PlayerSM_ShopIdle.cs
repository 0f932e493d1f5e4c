/*
 * Re-enables player control whenever the animator enters this state.
 */
using UnityEngine;

public class PlayerSM_ShopIdle : StateMachineBehaviour
{
    private void OnStateEnter(Animator ANIME, AnimatorStateInfo info)
    {
        Player_Control.ABLE = true;
    }
}
