/*
 * Pins this object to Cloak_Point each frame and smoothly turns it toward a z angle picked by the
 * static Status: 0 gives 150°, 1 gives 100°, 2 gives 270°, and any other value keeps the previous
 * target.
 */
using UnityEngine;

public class Cloak_Folliw : MonoBehaviour
{
    public GameObject Cloak_Point;

    public float SmoothTime;
    public static int Status;
    public Vector3 Zero = Vector3.zero;
    public Vector3 ROT;

    // Update is called once per frame
    private void Update()
    {
        if (Status == 0)
        {
            ROT = new Vector3(0, 0, 150f);
        }
        if (Status == 1)
        {
            ROT = new Vector3(0, 0, 100f);
        }
        if (Status == 2)
        {
            ROT = new Vector3(0, 0, 270f);
        }

        transform.position = Cloak_Point.transform.position;
        // Zero holds SmoothDamp's velocity and carries it from frame to frame.
        transform.rotation = Quaternion.Euler(
            Vector3.SmoothDamp(transform.rotation.eulerAngles, ROT, ref Zero, SmoothTime));
    }
}
