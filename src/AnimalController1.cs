/*
 * Holds a NavMesh agent still for four seconds with its path to the object tagged targetforAIbull
 * already set, then resumes it with the Run animation. It destroys the object once it touches that
 * target's trigger or stands exactly at its position.
 */
using UnityEngine.AI;
using UnityEngine;

public class AnimalController1 : MonoBehaviour
{
    public static AnimalController1 instance;
    public GameObject target;
    public NavMeshAgent agent;
    public Animation anim;

    // Use this for initialization
    void Start()
    {
        instance = this;
        target = GameObject.FindGameObjectWithTag("targetforAIbull");
        agent = GetComponent<NavMeshAgent>();
        anim = gameObject.GetComponent<Animation>();
        agent.destination = target.transform.position;
        // Stopping after the destination is set keeps the path, so Run only has to resume the
        // agent.
        agent.Stop();
        Invoke("Run", 4f);
    }
    // Update is called once per frame
    void Update()
    {
        
    }    
    void LateUpdate()
    {
        // Removed once the bull itself stands at the target.
        if (transform.position == target.transform.position)
        {
            Destroy(gameObject);
        }
    }
    public void Run()
    {
        agent.Resume();        
        anim.Play("Run");
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "targetforAIbull")
        {
            Destroy(gameObject);
        }
    }
}
