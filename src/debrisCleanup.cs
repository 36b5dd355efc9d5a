/*
 * Removes its own GameObject two seconds after Start, using a coroutine.
 */
using UnityEngine;
using System.Collections;

public class debrisCleanup : MonoBehaviour
{
    void Start()
    {
        StartCoroutine("DestroySelf");
    }

    IEnumerator DestroySelf()
    {
        yield return new WaitForSeconds(2f);
        Destroy(gameObject);
    }
}
