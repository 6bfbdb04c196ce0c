/*
 * Moves the object toward target at 5 units per second and destroys it on arrival; the first
 * trigger-tagged collider it enters swaps which scene objects are active.
 */
using UnityEngine;

public class MoveTruck : MonoBehaviour {
	public GameObject target;
	public GameObject bullToTransform;
	public GameObject bullToDisable;
	public GameObject position;
	public GameObject disableCamera;
	int count;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.position = Vector3.MoveTowards (transform.position, target.transform.position, 5 * Time.deltaTime);
		// Exact equality holds because MoveTowards lands on the target once it is within one step.
		if (transform.position == target.transform.position) 
		{
			Destroy (this.gameObject);
		}
	
	}

	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "trigger"&&count==0) 
		{
			Debug.Log ("trigger enter");
			position.SetActive (true);

			bullToTransform.SetActive (true);
			bullToDisable.SetActive (false);
			disableCamera.SetActive (false);
			count++;
		}

	}
}
