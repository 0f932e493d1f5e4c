/*
 * Recycles copies of Object. Awake creates HowMany inactive copies up front; GetOne places,
 * activates and sends Draw to one copy; PutBack deactivates a copy and queues it again.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPool : MonoBehaviour{

    public GameObject Object;
    public int HowMany;
    private Queue<GameObject> Pool = new Queue<GameObject>();

    void Awake()
    {
        for(int i = 0; i < HowMany; i++)
        {
            var _Object = Instantiate(Object);
            Pool.Enqueue(_Object);
            _Object.SetActive(false);
        }
    }

    /// <summary>
    /// Dequeued objects need a Draw method, because SendMessage logs an error when no receiver
    /// exists.
    /// </summary>
    public void GetOne(Vector3 position, Quaternion rotation, Vector3 scale)
    {
        if(Pool.Count > 0)
        {
            var _Object = Pool.Dequeue();
            _Object.transform.position = position;
            _Object.transform.rotation = rotation;
            _Object.transform.localScale = scale;
            _Object.SetActive(true);
            _Object.SendMessage("Draw");
        }
        else
        {
            // When the queue is empty, a fresh copy is made. It gets no Draw message and joins the
            // queue only if it is later passed to PutBack.
            var _Object = Instantiate(Object, position, rotation);
            _Object.transform.position = position;
            _Object.transform.rotation = rotation;
            _Object.transform.localScale = scale;
        }
    }

    public void PutBack(GameObject Put)
    {
        Pool.Enqueue(Put);
        Put.SetActive(false);
    }
}
