/*
 * On hitting an opponentman-tagged object, plays a sound, shows its reward on the scoreboard, then
 * sets its death animation and knocks it down.
 */
using UnityEngine;

public class SetAttack : MonoBehaviour {
	public DisableScoreBoard obj;
	int count;

	AudioSource sound;
	// Use this for initialization
	void Start ()
	{
		obj = FindObjectOfType<DisableScoreBoard>();
		sound = GetComponent<AudioSource> ();
	}

	// Update is called once per frame
	void Update ()
	{
	
	}


	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "opponentman") {
			sound.Play ();
			if (collision.gameObject.GetComponent<BullHit> ().oncehit) {
				obj.Show (collision.gameObject.GetComponent<myreward> ().reward);
			}
			
			// Clearing oncehit after the check stops later collisions from showing the reward
			// again.
			collision.gameObject.GetComponent<BullHit> ().oncehit = false;
			collision.gameObject.GetComponent<Animator> ().SetBool ("death",true);
			collision.gameObject.GetComponent<BullHit> ().KnockDown ();
		}

	}
}
