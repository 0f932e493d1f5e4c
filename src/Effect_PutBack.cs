/* 
 * 主要放置特效用的，效果是放回自己的池子里
 */

using UnityEngine;

public class Effect_PutBack : MonoBehaviour {

    public ObjectPool Pool;
    public string Namae;
    public AudioSource AS;

    void Start()
    {
        // Looks up the pool by the object name held in Namae, replacing any Pool set beforehand.
        Pool = GameObject.Find(Namae).GetComponent<ObjectPool>();
    }

    void Bye()
    {
        Pool.PutBack(gameObject);
    }

    void Draw()
    {
        // AS is optional; it is started only if it is not already playing.
        if (AS != null && !AS.isPlaying)
        { AS.Play(); }
    }
}
