/*
 * Lets the player rotate an excavator's cab, boom, dipper and bucket from four cross-platform
 * input axes, and plays the excavator sound while they move. Each frame, Update reads the axes
 * into fields and then passes them to craneInputControl, so a movement always uses input from the
 * same frame. The cab turns freely around its Y axis. The boom, dipper and bucket pitch around
 * their local X axis, each only inside its own angle window. A static instance lets other code
 * re-enable the vehicle components on this object without holding a reference to it.
 */
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine;

public class CraneControlsController : MonoBehaviour {

    public GameObject bucket, boom, cab, dipper;
    public GameObject excavatorSound;
    public GameObject vehicleToCraneControls;
    public float speed;
    public float inputValue;

    float cabRotationInput;
    float dipperRotationInput;
    float bucketRotationInput;
    float boomRotationInput;

    /// <summary>
    /// Set in Start, so the last instance to start is the one changeControlsToCrane acts on.
    /// </summary>
    private static CraneControlsController instance;
    
    // Use this for initialization
    void Start ()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update () {
        GetInput();
        craneInputControl(cabRotationInput, dipperRotationInput, bucketRotationInput, boomRotationInput);
    }

    /// <summary>
    /// Re-enables the RCC_CarControllerV3 and ControlsManager on this object and makes its
    /// Rigidbody non-kinematic again. This requires Start to have run first; otherwise instance is
    /// still null.
    /// </summary>
    public static void changeControlsToCrane()
    {
        instance.GetComponent<RCC_CarControllerV3>().enabled = true;
        instance.GetComponent<Rigidbody>().isKinematic = false;
        instance.GetComponent<ControlsManager>().enabled = true;
    }

    /// <summary>
    /// Axis values can be fractional. Only their size against inputValue decides whether a part
    /// moves; the speed of the move does not depend on them.
    /// </summary>
    void GetInput ()
    {
        cabRotationInput = CrossPlatformInputManager.GetAxis("Horizontal_crane1");
        dipperRotationInput = CrossPlatformInputManager.GetAxis("Vertical_crane1");
        bucketRotationInput = CrossPlatformInputManager.GetAxis("Horizontal_crane");
        boomRotationInput = CrossPlatformInputManager.GetAxis("Vertical_crane");
    }

    void craneInputControl(float cabRotationInput, float dipperRotationInput, float bucketRotationInput, float boomRotationInput)
    {
        // Each direction has its own test. If inputValue is negative, both directions can fire in
        // one frame and their rotations cancel.
        if (cabRotationInput > inputValue)
        {
            cab.transform.Rotate(Vector3.up * speed * Time.deltaTime);
            excavatorSound.SetActive(true);
        }
        if (cabRotationInput < -inputValue)
        {
            cab.transform.Rotate(Vector3.up * -speed * Time.deltaTime);
            excavatorSound.SetActive(true);
        }
        if (boomRotationInput > inputValue)
        {
            // localEulerAngles.x wraps into the range 0 to 360, so the window ">= 346 or <= 35"
            // means roughly -14 to +35 degrees. The angle is tested before the step, so one
            // frame's step of speed * deltaTime can carry the part slightly past the window edge.
            if (boom.transform.localEulerAngles.x >= 346 || boom.transform.localEulerAngles.x <= 35)
            {
                boom.transform.Rotate(Vector3.right * -speed * Time.deltaTime);
                excavatorSound.SetActive(true);
            }
        }
        if (boomRotationInput < -inputValue)
        {
            if (boom.transform.localEulerAngles.x >= 345 || boom.transform.localEulerAngles.x <= 10)
            {
                boom.transform.Rotate(Vector3.right * speed * Time.deltaTime);
                excavatorSound.SetActive(true);
            }
        }
        if (dipperRotationInput > inputValue)
        {
            if (dipper.transform.localEulerAngles.x >= 272 || dipper.transform.localEulerAngles.x <= 36)
            {
                dipper.transform.Rotate(Vector3.right * -speed * Time.deltaTime);
                excavatorSound.SetActive(true);
            }
        }
        if (dipperRotationInput < -inputValue)
        {
            if (dipper.transform.localEulerAngles.x >= 270 || dipper.transform.localEulerAngles.x <= 0)
            {
                dipper.transform.Rotate(Vector3.right * speed * Time.deltaTime);
                excavatorSound.SetActive(true);
            }
        }
        if (bucketRotationInput > inputValue)
        {
            if (bucket.transform.localEulerAngles.x >= 275 || bucket.transform.localEulerAngles.x <= 70)
            {
                bucket.transform.Rotate(Vector3.right * -speed * Time.deltaTime);
                excavatorSound.SetActive(true);
            }
        }

        if (bucketRotationInput < -inputValue)
        {
            if (bucket.transform.localEulerAngles.x >= 272 || bucket.transform.localEulerAngles.x <= 65)
            {
                excavatorSound.SetActive(true);
                bucket.transform.Rotate(Vector3.right * speed * Time.deltaTime);
            }
        }
        // The sound stops only when all four axes read exactly zero. An axis that is non-zero but
        // within inputValue leaves the sound in whatever state it was already in.
        if (boomRotationInput == 0 && cabRotationInput == 0 && bucketRotationInput == 0 && dipperRotationInput == 0)
        {
            excavatorSound.SetActive(false);
        }
    }
}
