/*
 * At startup, sizes SwitchControl's array and then copies this vehicle list into it. It also sets
 * level-specific part states: level 4 shows part 2, and level 6 stops the animator on part 15 and
 * hides parts 0 and 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SwitchVehicle : MonoBehaviour {

    public GameObject[] vehicles;
    public GameObject[] VehiclesParts;
    public SwitchControl switchControlls;


	void Start () {
        switchControlls.GetComponent<SwitchControl>().setArrayVehiclesSize(vehicles.Length);
		switchControlls.GetComponent<SwitchControl>().setArrayVehicles(vehicles);
        
        Debug.Log("" + vehicles.Length);
        if (Preferences.Instance.Level == 4)
        {
            VehiclesParts[2].SetActive(true);
        }

        if(Preferences.Instance.Level == 6)
        {
            VehiclesParts[15].GetComponent<Animator>().enabled = false;
            VehiclesParts[0].SetActive(false);
            VehiclesParts[1].SetActive(false);
        }

	}

    /// <summary>
    /// Repeats the same size-then-copy handoff after a very short wait.
    /// </summary>
    IEnumerator lateStart()
    {
        yield return new WaitForSeconds(0.001f);
        switchControlls.GetComponent<SwitchControl>().setArrayVehiclesSize(vehicles.Length);
        switchControlls.GetComponent<SwitchControl>().setArrayVehicles(vehicles);
        Debug.Log("late switched");
    }
}
