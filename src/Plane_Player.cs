using UnityEngine;

/// <summary>
/// Marker component that makes Unity add a PlayerManager to the object.
/// </summary>
[RequireComponent(typeof(PlayerManager))]
public class Plane_Player : MonoBehaviour {
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
