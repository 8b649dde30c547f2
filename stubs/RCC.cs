// Stand-in for the car-controller asset: its chase camera and its vehicle controller. No driving
// physics; the controller's enabled flag says which vehicle takes driving input.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public GameObject playerCar;
    public float distance;
    public float height;

    /// <summary>Keeps the car the camera follows.</summary>
    public void SetPlayerCar(GameObject player) => playerCar = player;
}

public class RCC_CarControllerV3 : MonoBehaviour { }
