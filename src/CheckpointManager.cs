using UnityEngine;

public class CheckpointManager : MonoBehaviour
{
    public GameObject[] checkpoints; // assign in inspector
}
