/*
 * Sets Attack_ING for the length of this animation state. On exit it ends the attack and clears
 * Muteki_ING unless Flashing is active, so a flashing phase keeps it.
 */
using UnityEngine;

public class PlayerSM_Rotating : StateMachineBehaviour
{
    private void OnStateEnter(Animator ANIME, AnimatorStateInfo info)
    {
        Player_Muteki.Attack_ING = true;
    }

    private void OnStateExit(Animator ANIME, AnimatorStateInfo info)
    {
        Player_Control.Attacking = false;
        Player_Muteki.Attack_ING = false;
        if (!Player_Muteki.Flashing)
        {
            Player_Muteki.Muteki_ING = false;
        }
    }
}
