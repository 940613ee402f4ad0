/*
 * DestroyEffect schedules, by method name through Invoke, destruction of this object one second
 * later.
 */
using UnityEngine;

public class DestroyPaticles : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}

    void DestroyEffect()
    {
        Invoke("desroy", 1);
    }

    void desroy()
    {
        Destroy(this.gameObject);
    }
}
