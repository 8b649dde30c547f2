using UnityEngine;

public class ShipColliderScript : MonoBehaviour {

   ShipMovement sm;
   int contacts;

	// Use this for initialization
	void Start () {
	  sm = FindObjectOfType<ShipMovement>();	
	}
	
	// Update is called once per frame
	void Update () {
		
		}

/// <summary>
/// Any trigger contact blocks forward motion until the last one is left.
/// </summary>
void OnTriggerEnter(Collider other)
{
   contacts++;
   sm.colliderP = true;
}

void OnTriggerExit(Collider other)
{
    sm.colliderP = --contacts > 0;
}
}
