// Stand-in for the vehicle physics asset's car controller, not rebuilt: its enabled flag is the switch
// that the scripts throw; no vehicle is driven.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour { }
