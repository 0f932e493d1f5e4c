/*
 * Destroys its own game object when the private DIE method is invoked by name.
 */
using UnityEngine;

public class Destroy : MonoBehaviour {

    void DIE()
    {
        Destroy(gameObject);
    }
}
