/*
 * Tests the pool component on scenes built in code through Game.Load: a prefab is made with
 * Engine.MakePrefab, a named pool is given that prefab and a copy count, and the copies are then
 * found in Engine.SceneObjects by their clone name. Each test ends by requiring Game.Log to be
 * empty, so any message printed while the pools fill or hand out copies fails the test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ObjectPoolTests
{
    /// <summary>
    /// Counts by exact name whether active or not, so inactive copies still waiting in a pool are
    /// counted too.
    /// </summary>
    static int Count(string name) => Engine.SceneObjects.Count(o => o.name == name);

    /// <summary>A pool object of that name holding howMany copies of prefab.</summary>
    static ObjectPool Pool(string name, GameObject prefab, int howMany)
    {
        var pool = new GameObject(name).AddComponent<ObjectPool>();
        pool.Object = prefab;
        pool.HowMany = howMany;
        return pool;
    }

    /// <summary>An enemy prefab: Enermy_Simple's Draw sets HP to HP_Full.</summary>
    static GameObject Enemy()
    {
        var enemy = new GameObject("Enemy");
        // HP_Full of 5 is the value the GetOne test later reads back as HP once the copy has been
        // drawn.
        enemy.AddComponent<Enermy_Simple>().HP_Full = 5;
        return Engine.MakePrefab(enemy);
    }

    [Fact]
    public void Awake_queues_HowMany_inactive_copies_whose_Awake_already_ran()
    {
        Game.Load(() =>
        {
            var inner = Engine.MakePrefab(new GameObject("Inner"));
            var outer = new GameObject("Outer");
            var nested = outer.AddComponent<ObjectPool>();
            (nested.Object, nested.HowMany) = (inner, 2);
            // Each of the three Outer copies carries its own nested pool of two Inner copies, so 3
            // × 2 = 6 Inner copies should exist once loading ends.
            Pool("Pool", Engine.MakePrefab(outer), 3);
        });
        var copies = Engine.SceneObjects.Where(o => o.name == "Outer(Clone)").ToList();
        Assert.Equal(3, copies.Count);
        Assert.All(copies, c => Assert.False(c.activeSelf));
        Assert.Equal(6, Count("Inner(Clone)")); // each copy's own pool filled in its Awake
        Assert.Equal("", Game.Log.ToString());
    }

    [Fact]
    public void GetOne_places_activates_and_draws_a_queued_copy_and_PutBack_queues_it_again()
    {
        Game.Load(() => Pool("Pool", Enemy(), 1));
        var pool = GameObject.Find("Pool").GetComponent<ObjectPool>();
        // Position, rotation and scale are all set on the handed-out copy: the z rotation is
        // checked as 90 and the scale as (2, 2, 1).
        pool.GetOne(new Vector3(1, 2, 0), Quaternion.Euler(0, 0, 90), new Vector3(2, 2, 1));
        var copy = Engine.SceneObjects.Single(o => o.name == "Enemy(Clone)");
        Assert.True(copy.activeSelf);
        Assert.Equal(new Vector3(1, 2, 0), copy.transform.position);
        Assert.Equal(90f, copy.transform.eulerAngles.z, 3);
        Assert.Equal(new Vector3(2, 2, 1), copy.transform.localScale);
        Assert.Equal(5f, copy.GetComponent<Enermy_Simple>().HP);

        // After PutBack, the next GetOne hands out that same object again, so the clone count
        // stays at 1.
        pool.PutBack(copy);
        Assert.False(copy.activeSelf);
        pool.GetOne(Vector3.zero, Quaternion.identity, Vector3.one);
        Assert.True(copy.activeSelf);
        Assert.Equal(1, Count("Enemy(Clone)"));
        Assert.Equal("", Game.Log.ToString());
    }

    [Fact]
    public void An_empty_pool_makes_a_new_active_copy_that_it_does_not_queue()
    {
        // HowMany 0 leaves the queue empty from the start, so every request has to create a copy.
        Game.Load(() => Pool("Pool", Enemy(), 0));
        var pool = GameObject.Find("Pool").GetComponent<ObjectPool>();
        pool.GetOne(new Vector3(1, 2, 0), Quaternion.identity, Vector3.one);
        var copy = Engine.SceneObjects.Single(o => o.name == "Enemy(Clone)");
        Assert.True(copy.activeSelf);
        Assert.Equal(new Vector3(1, 2, 0), copy.transform.position);
        // The second request creates another copy instead of reusing the first, which shows the
        // first one was never queued.
        pool.GetOne(Vector3.zero, Quaternion.identity, Vector3.one);
        Assert.Equal(2, Count("Enemy(Clone)"));
        Assert.Equal("", Game.Log.ToString());
    }
}
