/*
 * Drives a NavMeshAgent bull that waits four seconds, then heads for a tagged target. While hit is
 * set and the Player is within 25 units, it chases the Player instead, playing Attack within 4
 * units. Touching the Player clears hit, so afterwards it only goes to the target, where it
 * destroys itself. Start stores the latest instance in a static field.
 */
using UnityEngine;

public class OpponentBull : MonoBehaviour {
	public static OpponentBull instance;
	public GameObject target;
	public UnityEngine.AI.NavMeshAgent agent;
	public Animation anim;
	public GameObject player;

	public float dist;
	public bool hit;
	public float speed=10;
	// Use this for initialization
	void Start () {
		instance = this;

		hit = true;
		target = GameObject.FindGameObjectWithTag ("targetforAIbull");
		agent = GetComponent <UnityEngine.AI.NavMeshAgent>();
		anim = gameObject.GetComponent<Animation> ();
		player= GameObject.FindGameObjectWithTag ("Player");
		// The agent stays stopped until the delayed Run call resumes it.
		agent.Stop ();
		Invoke ("Run",4);
	

		

	}
	
	// Update is called once per frame
	void Update () {

		dist = Vector3.Distance (player.transform.position, transform.position);
		if (dist < 25&&hit) 
		{
			agent.destination = player.transform.position;
			if (dist < 4f&&hit) 
			{

				anim.Play ("Attack");
			}
		} 
		else 
		{
			agent.destination = target.transform.position;


		}




		
	}
	public void Run()
	{
		agent.Resume ();
		anim.Play ("Run");
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "targetforAIbull") {
			Destroy (this.gameObject);
		}
		if (other.gameObject.tag=="Player") {
			hit = false;
		}

	}
	void OnCollisionEnter(Collision collision)
	{

		if (collision.gameObject.tag == "Player") 
		{
			agent.destination = target.transform.position;
			anim.Play ("Run");
			hit = false;

		}
	}
	void TargetChange()
	{
		agent.destination = player.transform.position;
	}
	void TargetChange1()
	{
		agent.destination =target.transform.position;
	}

}
