/*
 * Start runs as a coroutine, yielding on the stored async operation.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour {
	AsyncOperation async;

	IEnumerator Start()
	{
		yield return async;

	}
	
}
