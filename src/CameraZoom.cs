/*
 * Sets the main camera's projection at start to an orthographic box whose half-height is
 * orthographicSize and whose half-width is orthographicSize times aspect.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour {
	public float orthographicSize = 5f;
	public float aspect = 1.33333f;

	// Use this for initialization
	void Start () {

			Camera.main.projectionMatrix = Matrix4x4.Ortho( -orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, camera.nearClipPlane, camera.farClipPlane );

	}

}
