// Stand-in for the SmoothFollow camera script: the target it follows, its distance and height.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance;
    public float height;
}
