using UnityEngine;

public class BreakGate : MonoBehaviour
{
    public GameObject arrow;
    public GameObject wall;
    public int count;
    private Rigidbody rb;
	// Use this for initialization

	void Start () {        
        if (LevelSelection.instance.CurrentLevel == 1)
        {
            arrow.SetActive(true);
        }        
        // Two is decremented on each hit and the gate breaks when it reaches -1, so on the third
        // qualifying hit and only then.
        count =2;
        rb = GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update () {        
		
	}
    public void OnCollisionEnter(Collision collision)
    {
        // Only hits while MoveBehaviour reports an attack count.
        if(collision.gameObject.tag=="Player" && MoveBehaviour.instance.attack)
        {
            count--;
            if (count == -1)
            {
                arrow.SetActive(false);
                wall.SetActive(false);
                rb.isKinematic = false;
                rb.useGravity=true;
                AnimalController.isRun = true;
                // Pushes the released gate along +X; Success follows ten seconds later.
                rb.AddForce(500, 0, 0);
                Invoke("Success",10f);                
            }
        }
    }    
    void Success()
    {
        GamePlay.instance.Success();
    }
}
