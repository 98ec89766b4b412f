using UnityEngine;

/// <summary>
/// The main camera's follow script after the drop: MudController turns it on in place of
/// SmoothFollowArrow, and CameraConfigureScript sets its distance and height for the level.
/// </summary>
public class SmoothFollowArrow1 : MonoBehaviour {

    public Transform target;
    public float distance;
    public float height;

    void LateUpdate () {
        transform.position = target.position - target.forward * distance + Vector3.up * height;
    }
}
