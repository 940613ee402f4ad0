/*
 * Exposes parameterless methods that each activate one assigned group: every AIRig entry, a nav
 * mesh object, or a dynamic or breakable object set. No method here calls another, so activation
 * order rests with the caller.
 */
using UnityEngine;

public class GameObjectInvoke : MonoBehaviour {

    public GameObject DynamicObjects1,DynamicObjects2,BreakableObjects,NavMesh1,NavMesh2;
    public GameObject[] AIRig;

    // Use this for initialization
    void Start () {
	
	}
	
	void AIRigEnabled() {
        // An empty AIRig activates nothing.
        for (int i = 0; i < AIRig.Length; i++)
        {
            AIRig[i].SetActive(true);
        }
    }

    void NavMesh1Enabled()
    {
        NavMesh1.SetActive(true);
    }

    void NavMesh2Enabled()
    {
        NavMesh2.SetActive(true);
    }

    void DynamicObjects1Func()
    {
        DynamicObjects1.SetActive(true);
    }

    void DynamicObjects2Func()
    {
        DynamicObjects2.SetActive(true);
    }

    void BreakableObjectsFunc()
    {
        BreakableObjects.SetActive(true);
    }

    // Update is called once per frame
    void Update () {
	
	}
}
