using UnityEngine;

public class People : MonoBehaviour 
{
	public GameObject[] man;
	public float time;
	public GameObject[] positions;
	private float timeLeft;
	// Use this for initialization
	void Start () 
	{
		timeLeft = time;
	}
	
	// Update is called once per frame
	void Update () 
	{
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0) {
			Create ();
		}
	
	}
	void Create()
	{
		// Integer Range excludes 2, so only man[0] and man[1] spawn, at matching positions.
		int number = Random.Range(0,2);
		Instantiate (man [number], positions[number].transform.position, positions[number].transform.rotation);
		timeLeft = time;
	}
}
