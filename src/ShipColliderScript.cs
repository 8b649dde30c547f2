using UnityEngine;

public class ShipColliderScript : MonoBehaviour {

   ShipMovement sm;

	// Use this for initialization
	void Start () {
	  sm = FindObjectOfType<ShipMovement>();	
	}
	
	// Update is called once per frame
	void Update () {
		
		}

/// <summary>
/// Any trigger contact blocks forward motion. One exit clears it, even while another contact
/// remains.
/// </summary>
void OnTriggerEnter(Collider other)
{
   sm.colliderP = true;
}

void OnTriggerExit(Collider other)
{
    sm.colliderP = false;
}
}
