/*
 * Starts a coroutine on a fresh GameObject that carries a CoroutinerInstance, so code without its
 * own running MonoBehaviour can start coroutines. The host object destroys itself once the wrapped
 * coroutine has finished.
 */
using UnityEngine;
using System.Collections;

public class Coroutiner
{
    public static Coroutine StartCoroutine(IEnumerator iterationResult)
    {
        GameObject go = new GameObject("Coroutiner");

        CoroutinerInstance coroutineInstance = go.AddComponent(typeof(CoroutinerInstance)) as CoroutinerInstance;

        return coroutineInstance.ProcessWork(iterationResult);
    }
}

public class CoroutinerInstance : MonoBehaviour
{
    public Coroutine ProcessWork(IEnumerator iterationResult)
    {
        return StartCoroutine(DestroyWhenComplete(iterationResult));
    }

    public IEnumerator DestroyWhenComplete(IEnumerator iterationResult)
    {
        // Waits for the wrapped coroutine to finish completely before the host object is removed.
        yield return StartCoroutine(iterationResult);
        Destroy(gameObject);
    }
}
