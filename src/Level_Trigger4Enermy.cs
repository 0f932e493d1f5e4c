/*
 * Works like the collision version but on trigger stay, so while an Enermy or GEM object overlaps,
 * its message is sent again on every physics step.
 */
using UnityEngine;

public class Level_Trigger4Enermy : MonoBehaviour {

    public bool Kill_Enermy;
    public bool Kill_Gem;

	void OnTriggerStay2D ( Collider2D COL )
    {
        GameObject Obj = COL.gameObject;

        if(Obj.tag == "Enermy" && Kill_Enermy)
        {
            Obj.SendMessage("Make_Damage", 898);
        }
        if(Obj.tag == "GEM" && Kill_Gem)
        {
            Obj.SendMessage("PUT");
        }
	}
}
