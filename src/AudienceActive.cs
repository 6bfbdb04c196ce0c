/*
 * Turns every object in Data on while an object tagged Player is inside this trigger and off again
 * when it leaves, so they are active only near the player.
 */
using UnityEngine;

public class AudienceActive : MonoBehaviour
{
    public GameObject[] Data;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            for (int i = 0; i < Data.Length; i++)
            {
                Data[i].SetActive(true);
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            for (int i = 0; i < Data.Length; i++)
            {
                Data[i].SetActive(false);
            }
        }
    }
}
