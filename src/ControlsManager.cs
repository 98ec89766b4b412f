using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Swaps the on-screen controls between driving and crane modes. mode is 1 in vehicle mode and 2
/// in crane mode, so each switch runs only from the other mode and repeated presses do nothing.
/// </summary>
public class ControlsManager : MonoBehaviour {

    public GameObject [] controls;
    public bool isConverted;

    private int mode = 1;

	// Use this for initialization
	void Start () {

        // controls needs at least 12 entries. Index 10 is shown in vehicle mode and hidden in
        // crane mode.
        controls[10].SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {

	}

    public void VehicleToCrane()
    {
        if (mode == 1)
        {
            mode = 2;
            controls[0].GetComponent<Image>().enabled = true;
            controls[1].GetComponent<Image>().enabled = true;
            controls[2].GetComponent<Image>().enabled = true;
            controls[3].GetComponent<Image>().enabled = true;
            controls[4].SetActive(true);
            controls[5].SetActive(true);
            controls[6].SetActive(false);
            controls[7].SetActive(false);
            controls[8].GetComponent<Image>().enabled = false;
            controls[9].GetComponent<Image>().enabled = false;
            controls[10].SetActive(false);
            controls[11].SetActive(true);
            // Stops the vehicle where it stands while the crane is worked.
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }

    public void CraneToVehicle()
    {
        if (mode == 2)
        {
            mode = 1;
            controls[0].GetComponent<Image>().enabled = false;
            controls[1].GetComponent<Image>().enabled = false;
            controls[2].GetComponent<Image>().enabled = false;
            controls[3].GetComponent<Image>().enabled = false;
            controls[4].SetActive(false);
            controls[5].SetActive(false);
            controls[6].SetActive(true);
            controls[7].SetActive(true);
            controls[8].GetComponent<Image>().enabled = true;
            controls[9].GetComponent<Image>().enabled = true;
            controls[10].SetActive(true);
            controls[11].SetActive(false);
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }
}
