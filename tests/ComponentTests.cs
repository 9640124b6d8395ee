/*
 * Builds a camera and a Billboard marker, then turns the camera to two rotations and runs one
 * frame after each turn. After each frame it checks that the marker's forward matches the camera's
 * forward and that its up points against the camera's up, both within 0.1 degree.
 */
using UnityEngine;
using Xunit;

/// <summary>The guards' marker, run in the engine stand-in.</summary>
[Collection("Engine")]
public class ComponentTests
{
    [Fact]
    public void BillboardFacesTheCameraEachFrame()
    {
        var camera = new GameObject("Camera", typeof(Camera)).GetComponent<Camera>();
        var marker = new GameObject("Marker").AddComponent<Billboard>();
        marker.WorldCamera = camera;
        foreach (Quaternion turn in new[] { Quaternion.Euler(10f, 30f, 0f), Quaternion.Euler(-20f, 200f, 0f) })
        {
            camera.transform.rotation = turn;
            Engine.RunFrame();
            Assert.True(Vector3.Angle(marker.transform.forward, camera.transform.forward) < 0.1f);
            Assert.True(Vector3.Angle(marker.transform.up, -camera.transform.up) < 0.1f);
        }
        Object.DestroyImmediate(camera.gameObject);
        Object.DestroyImmediate(marker.gameObject);
    }
}
