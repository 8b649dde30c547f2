/*
 * Drives the ship from flags held by UI buttons. Each frame it moves forward at speed units per
 * second while gas is held and ShipColliderScript has not set colliderP. It yaws by turnSpeed
 * degrees per frame while moving or while blocked.
 */
using UnityEngine;

public class ShipMovement : MonoBehaviour {

	public GameObject Ship;
	public float speed = 5.0f;
	public float turnSpeed = 0.05f;
	public bool farward = false;
	public bool backward = false;
	public bool left = false;
	public bool right = false;
	public bool colliderP;
	SwitchVehicle sv;
	
	// Use this for initialization
	void Start () {
	sv = FindObjectOfType<SwitchVehicle>(); 
	colliderP = false;
	}
	
	// Update is called once per frame
	void Update ()
	{	
	
	if(farward && !colliderP){transform.Translate(Vector3.forward*Time.deltaTime*speed);}
	if(farward && left)
	{
	// Zero x and z keep the ship level. With gas held and blocked, this turn and the blocked one
	// below both apply, so 0.05 twice gives 0.1 degrees that frame.
	transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y - turnSpeed, 0);
	}
	
	if(farward && right)
	{
	transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y + turnSpeed, 0);
	}
	
	if(left && colliderP)
	{		
	
	transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y - turnSpeed, 0);
	}
	
	if(right && colliderP)
	{		
	
	transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y + turnSpeed, 0);
	}
   
    }
	
	/// <summary>
	/// Gas shows VehiclesParts[0], and GasOff hides it.
	/// </summary>
	public void Gason()
	{
	 farward = true;
  	 sv.VehiclesParts[0].SetActive(true);
	}
	
	public void GasOff()
	{
	 farward = false;
	 sv.VehiclesParts[0].SetActive(false);
	}
	
	public void LeftPressedOn()
	{
	 left = true;
	}
	
	public void LeftPressedOff()
	{
	 left = false;
	}
	
	public void RightPressedOn()
	{
	 right = true;
	}
	
	public void RightPressedOff()
	{
	 right = false;
	}
}
