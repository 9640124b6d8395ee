/*
 * Follows a fired bullet with a dedicated camera. ActiveCamera turns off the main camera and every
 * other camera it finds, then turns this one on. Each Update then keeps it 0.25 units behind and
 * 0.15 above the bullet, looking just ahead of it. DeactivateCamera reverses this using the camera
 * list saved at activation. Bullet must be set before ActiveCamera and is cleared on deactivation,
 * so it has to be set again before the next activation.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CameraPresent : MonoBehaviour
{
    #region Properties

    private List<Camera> _otherCameras;
    private bool _present;
    private Camera _currentCamera, _mainCamera;

    #endregion

    #region Public variables

    public Transform Bullet { get; set; }
    public bool IsPresent
    {
        get { return _present; }
        private set { _present = value; }
    }

    #endregion

    #region MonoBehaviour

    private void Awake()
    {
        _mainCamera = Camera.main;
    }

    private void Update()
    {
        if (IsPresent)
        {
            transform.position = Bullet.position - Bullet.forward * 0.25f + Bullet.up * 0.15f;
            transform.LookAt(Bullet.position + Bullet.forward * 0.2f);
        }
    }
    #endregion

    #region Behaviour manipulation

    public void ActiveCamera()
    {
        if(IsPresent)
            return;
        _currentCamera = GetComponent<Camera>();
        transform.position = Bullet.position - Bullet.forward * 0.25f + Bullet.up*0.15f;
        _otherCameras = FindObjectsOfType<Camera>().ToList();
        // The main camera is left out of the list because it is switched separately; the list
        // decides exactly which cameras DeactivateCamera turns back on.
        _otherCameras.Remove(_mainCamera);
        _mainCamera.enabled = false;
        IsPresent = true;
        
        foreach (var other in _otherCameras)
            other.enabled = false;
        _currentCamera.nearClipPlane = 0.01f;
        // Enabled after the loop so this camera stays on even if the search returned it among the
        // others.
        _currentCamera.enabled = true;
    }

    public void DeactivateCamera()
    {
        if(!IsPresent)
            return;
        IsPresent = false;
        Bullet = null;
        _mainCamera.enabled = true;
        foreach (var other in _otherCameras)
            other.enabled = true;
        // Disabled last so this camera ends up off even if the loop above re-enabled it.
        _currentCamera.enabled = false;
        _currentCamera = null;
        _otherCameras = null;
    }

    #endregion
}
