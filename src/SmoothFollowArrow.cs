using UnityEngine;

/// <summary>
/// The main camera's follow script while the excavator works: keeps the camera distance behind and
/// height above the target.
/// </summary>
public class SmoothFollowArrow : MonoBehaviour {

    public Transform target;
    public float distance;
    public float height;

    void LateUpdate () {
        transform.position = target.position - target.forward * distance + Vector3.up * height;
    }
}
