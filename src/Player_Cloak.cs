/*
 * A component whose Start and Update are empty, so it does nothing.
 */
using UnityEngine;

public class Player_Cloak : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
