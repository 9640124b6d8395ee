/*
 * Sets the orthographic size to half the screen height in world units, in the editor as well; 1080
 * pixels at 100 per unit gives 5.4.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PixelDensityCamera : MonoBehaviour
{
	public float PixelsToUnits = 100;

    private Camera _camera;

    private void Awake()
    {
        _camera = GetComponent<Camera>();
        if (_camera == null)
            Debug.LogError("This object must have the \"Camera\" component.");
        _camera.orthographicSize = (Screen.height/PixelsToUnits)/2;
    }
}
