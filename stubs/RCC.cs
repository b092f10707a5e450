// Stand-in for the car controller's camera scripts: empty; GameManager and LevelFail switch them off.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour {}

public class RCCCamManager : MonoBehaviour {}
