/*
 * On each 2D collision, sends Make_Damage with 898 to objects tagged Enermy and PUT to objects
 * tagged GEM, each only while its flag is set.
 */
using UnityEngine;

public class Level_Collider4Enermy : MonoBehaviour
{

    public bool Kill_Enermy;
    public bool Kill_Gem;

    void OnCollisionEnter2D(Collision2D COL)
    {
        GameObject Obj = COL.gameObject;

        if (Obj.tag == "Enermy" && Kill_Enermy)
        {
            Obj.SendMessage("Make_Damage", 898);
        }
        if (Obj.tag == "GEM" && Kill_Gem)
        {
            Obj.SendMessage("PUT");
        }

    }
}
