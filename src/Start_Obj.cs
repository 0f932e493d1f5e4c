/*
 * Start and Update are both empty, so the component does nothing at runtime.
 */
using UnityEngine;

public class Start_Obj : MonoBehaviour
{

    void Start()
    {
        
    }
	
	
	void Update ()
    {
		
	}
}
