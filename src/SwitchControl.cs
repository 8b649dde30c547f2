/*
 * Holds the vehicle list copied in by SwitchVehicle and an index that cycles through it, asking
 * LevelManager to spawn the vehicle at each new index.
 */
using UnityEngine;
using System.Collections;

public class SwitchControl : MonoBehaviour {

    public GameObject[] vehicles;
    public int currentVehicle = -1;
    LevelManager lm;

	// Use this for initialization
	void Start () {
        lm = FindObjectOfType<LevelManager>();
    currentVehicle = -1;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Copies as many entries as this array holds, so setArrayVehiclesSize must run first and veh
    /// must be at least that long.
    /// </summary>
    public void setArrayVehicles(GameObject[] veh)
    {
        for(int i=0; i<vehicles.Length; i++)
        {
            vehicles[i] = veh[i];
        }
    }

    public void setArrayVehiclesSize(int length)
    {
        vehicles = new GameObject[length];
    }

    public void SwitchVehicle()
    {
        // Starting from -1, the first call selects 0. At the last index the counter wraps: with
        // four vehicles, 3 goes back to 0.
        if(currentVehicle == vehicles.Length-1)
        {
            currentVehicle = 0;
        }
        else
        {
            currentVehicle++;
        }
        Debug.Log("CurrentVehicle" + currentVehicle);
        lm.SetVehicleSpawn(currentVehicle);
    }

    IEnumerator lateVehicleSpawn()
    {
        yield return new WaitForSeconds(1f);
        lm.SetVehicleSpawn(currentVehicle);
    }
}
