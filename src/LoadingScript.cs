/*
 * Waits one second, then loads build index loadingLevelToLoad minus one.
 */
using System.Collections;
using UnityEngine;

public class LoadingScript : MonoBehaviour
{
    IEnumerator Start()
    {
        yield return new WaitForSeconds(1.0f);
        // For example, a stored 3 loads build index 2.
        Application.LoadLevel(GlobalVariables.loadingLevelToLoad - 1);
    }
}
