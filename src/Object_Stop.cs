/*
 * Declares a component with no fields and no behaviour.
 */
using UnityEngine;

public class Object_Stop : MonoBehaviour
{
}
