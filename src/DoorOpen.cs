using UnityEngine;

public class DoorOpen : MonoBehaviour
{
    public static DoorOpen instance;
    public GameObject target;
    public bool open;
    // Use this for initialization
    void Start()
    {
        instance = this;
    }
    // Update is called once per frame
    void Update()
    {
        // Once open, moves the door one unit per second toward target every frame.
        if (open)
        {
            transform.position=Vector3.MoveTowards(transform.position,target.transform.position,1*Time.deltaTime);
        }
    }
    void MoveDoor()
    {
        transform.position = Vector3.MoveTowards(transform.position, target.transform.position, 0.01f * Time.deltaTime);
        if(transform.position != target.transform.position)
        {
            // Calls itself until it reaches the target; at 0.01 units per frame this would recurse
            // very deeply.
            MoveDoor();
        }
        if (transform.position == target.transform.position)
        {
            open = true;
        }
    }
    public void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag=="triggerfordoor")
        {
            open = true;
        }
    }
}
