using UnityEngine;

/// <summary>
/// Holds Inspector references only and has no behaviour of its own.
/// </summary>
public class HumanAnimation : MonoBehaviour {
	public AnimationClip clip;
	public Animator Anim;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
