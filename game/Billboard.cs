/*
 * Each frame turns this object so its forward axis matches the camera's forward and its up axis
 * matches the camera's down. It uses Camera.main when no camera is assigned.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{

    public Camera WorldCamera;

    void Start()
    {
        if (WorldCamera == null)
        {
            WorldCamera = Camera.main;
        }
    }

    void Update()
    {
        transform.LookAt(transform.position + WorldCamera.transform.rotation * Vector3.forward, WorldCamera.transform.rotation * Vector3.down);
    }

}
