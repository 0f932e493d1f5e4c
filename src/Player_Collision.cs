/*
 * Prints the first contact's normal whenever a 2D collision begins.
 */
using UnityEngine;

public class Player_Collision : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D COL)
    {
        print(COL.contacts[0].normal);
    }
}
