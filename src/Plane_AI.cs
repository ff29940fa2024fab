using UnityEngine;

/// <summary>
/// Marker component that makes Unity add an AIController to the object.
/// </summary>
[RequireComponent(typeof(AIController))]
public class Plane_AI : MonoBehaviour {
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
