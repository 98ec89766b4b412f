/*
 * Handles the unloading stage of a level through trigger contacts on this object. Touching the
 * object tagged MudDetector starts dust and turns on the truck detector. Touching the object
 * tagged TruckDetector hands control to the truck: the vehicle this object belongs to is frozen,
 * the camera script is switched, and the control UI is set up for driving. Ten seconds later
 * WaitForGO turns off the second camera script, and three seconds after that waitForGameOver sets
 * HudCameraScript.endPosition. That is the flag which makes the HUD record the level as complete.
 * Awake finds every object it needs by tag or type, so those objects must be active in the scene
 * when it runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MudController : MonoBehaviour
{
    int count;
    Transform mudDetector, truckDetector;
    public GameObject stones;
    SmoothFollowArrow smoothFollowArrowObj;
    Camera maincamera;
    HudCameraScript gameManager;

    ParticleSystem dustEffect;
    public GameObject cameraSlider;

    void Awake()
    {
        gameManager = GameObject.FindObjectOfType<HudCameraScript>();
        maincamera = Camera.main;
        smoothFollowArrowObj = Camera.main.GetComponent<SmoothFollowArrow>();
        mudDetector = GameObject.FindGameObjectWithTag("MudDetector").transform;
        truckDetector = GameObject.FindGameObjectWithTag("TruckDetector").transform;
        dustEffect = GetComponentInChildren<ParticleSystem>();
    }

    void Start()
    {
        dustEffect.Stop();
    }


    void OnTriggerEnter(Collider other)
    {
        // The mud detector deactivates itself, so this branch runs once. The dust is stopped
        // before Play so that it restarts from the beginning.
        if (other.tag == "MudDetector")
        {
            truckDetector.gameObject.SetActive(true);
            transform.parent.GetChild(0).gameObject.SetActive(true);
            other.gameObject.SetActive(false);
            if (dustEffect.isPlaying)
                dustEffect.Stop();
            dustEffect.Play();
        }
        if (other.tag == "TruckDetector")
        {
            // Making the Rigidbody kinematic freezes the vehicle this object belongs to, and
            // disabling its RCC_CarControllerV3 below stops its driving input. The truck that owns
            // the detector gets its constraints cleared and its own controller enabled, so it
            // becomes the vehicle that moves.
            transform.GetComponentInParent<Rigidbody>().isKinematic = true;
            transform.parent.GetChild(0).gameObject.SetActive(false);
            other.transform.parent.GetComponent<MeshRenderer>().enabled = true;
            other.gameObject.SetActive(false);
            Camera.main.GetComponent<SmoothFollowArrow1>().enabled = true;
            Camera.main.GetComponent<SmoothFollowArrow>().enabled = false;
            cameraSlider.SetActive(false);
            transform.GetComponentInParent<Rigidbody>().isKinematic = true;
            transform.parent.GetChild(1).gameObject.SetActive(false);
            if (dustEffect.isPlaying)
                dustEffect.Stop();
            other.transform.GetComponentInParent<Rigidbody>().constraints = RigidbodyConstraints.None;
            other.transform.GetComponentInParent<RCC_CarControllerV3>().enabled = true;
            transform.GetComponentInParent<RCC_CarControllerV3>().enabled = false;
            // The control objects are set directly here, not through VehicleToCrane or
            // CraneToVehicle. ControlsManager's private mode is therefore left unchanged, and a
            // later call to either method follows that old mode.
            transform.GetComponentInParent<ControlsManager>().controls[0].SetActive(false);
            transform.GetComponentInParent<ControlsManager>().controls[1].SetActive(false);
            transform.GetComponentInParent<ControlsManager>().controls[2].SetActive(false);
            transform.GetComponentInParent<ControlsManager>().controls[3].SetActive(false);
            transform.GetComponentInParent<ControlsManager>().controls[4].SetActive(false);
            transform.GetComponentInParent<ControlsManager>().controls[5].SetActive(false);
            transform.GetComponentInParent<ControlsManager>().controls[6].SetActive(true);
            transform.GetComponentInParent<ControlsManager>().controls[7].SetActive(true);
            transform.GetComponentInParent<ControlsManager>().controls[8].GetComponent<Image>().enabled = true;
            transform.GetComponentInParent<ControlsManager>().controls[9].GetComponent<Image>().enabled = true;
            transform.GetComponentInParent<ControlsManager>().controls[10].SetActive(false);
            transform.GetComponentInParent<ControlsManager>().controls[11].SetActive(false);
            // The HUD countdown keeps running during these thirteen seconds, so time can still run
            // out before endPosition is set.
            Invoke("WaitForGO", 10);
        }
    }

    void WaitForGO()
    {
        maincamera.GetComponent<SmoothFollowArrow1>().enabled = false;
        Invoke("waitForGameOver", 3f);
    }

    void waitForGameOver()
    {
        gameManager.endPosition = true;
    }
}
