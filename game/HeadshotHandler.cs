/*
 * Shows a headshot: a bullet leaves the main camera for the hit point, the presenting camera
 * follows it there, then hands the view back, which ends WeaponsManager's wait.
 */
using System.Collections;
using UnityEngine;

public class HeadshotHandler : MonoBehaviour
{
    public CameraPresent PresentCamera;
    public Transform Bullet;

    /// <summary>
    /// Units the bullet flies each second.
    /// </summary>
    public float Speed = 100f;

    public void ShowHeadshot(Vector3 point)
    {
        Bullet.position = Camera.main.transform.position;
        Bullet.LookAt(point);
        PresentCamera.Bullet = Bullet;
        PresentCamera.ActiveCamera();
        StartCoroutine(Fly(point));
    }

    private IEnumerator Fly(Vector3 point)
    {
        while (Bullet.position != point)
        {
            Bullet.position = Vector3.MoveTowards(Bullet.position, point, Speed * Time.deltaTime);
            yield return null;
        }
        PresentCamera.DeactivateCamera();
    }
}
