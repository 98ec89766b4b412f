using UnityEngine;

// this class acts as a camera controller
public class CameraConfigureScript : MonoBehaviour {

    private SmoothFollowArrow1 mainCamera;

    public float height;
    public float distance;

    /// <summary>
    /// Runs once at scene start, so later edits to height or distance here never reach the camera.
    /// </summary>
    void Start()
    {
        // searches for "SmoothFollowArrow1.cs" in the scene and assigns it to the variable mainCamera
        mainCamera = FindObjectOfType<SmoothFollowArrow1>();

        // changes the height and distance properties of the SmoothFollowArrow1 script
        mainCamera.distance = this.distance;
        mainCamera.height = this.height;
    }
}
