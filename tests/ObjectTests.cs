/*
 * Checks two helper behaviours: init instantiates its prefab once each time an init object wakes,
 * and Coroutiner runs a routine on a temporary object that is removed once the routine ends.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class ObjectTests : SceneTest
{
    [Fact]
    public void InitMakesOneCopyOfItsPrefabEachTimeItWakes()
    {
        Load("game");
        Assert.Single(Engine.Components, c => c.gameObject.name == "InitPrefab");
        // Cloning the init object wakes it again and adds a second InitPrefab.
        Object.Instantiate(Find<init>().gameObject);
        Assert.Equal(2, Engine.Components.Count(c => c.gameObject.name == "InitPrefab"));
    }

    [Fact]
    public void CoroutinerRemovesItsObjectWhenTheRoutineEnds()
    {
        Load("menu");
        int steps = 0;
        IEnumerator Routine()
        {
            steps++;
            yield return 0;
            steps++;
        }
        Coroutiner.StartCoroutine(Routine());
        Assert.Equal(1, steps);
        Assert.NotNull(GameObject.Find("Coroutiner"));
        // The first step runs at once when started; each empty Run advances one frame, so the
        // routine finishes on the first and its object is gone by the second.
        Run("");
        Assert.Equal(2, steps);
        Run("");
        Assert.Null(GameObject.Find("Coroutiner"));
    }
}
