/*
 * Sends this character running along a NavMesh path to the object tagged targetforpeople, and
 * removes it on reaching that target or once it is more than 60 units from the player. On
 * even-numbered levels it fires its evade trigger once, the first frame the player is under 5
 * units away. KnockDown removes it after 1.5 seconds and adds one to GamePlay's man count.
 */
using UnityEngine;
using UnityEngine.AI;

public class BullHit : MonoBehaviour
{
    public GameObject Player;    
    public Animator anim;
    public float distance;
    public GameObject target;
    private NavMeshAgent agent;
    public bool oncehit;
    private bool once;

    // Use this for initialization
    void Start()
    {
        oncehit = true;
        once = true;
        Player= GameObject.FindGameObjectWithTag("Player");
        anim = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        target = GameObject.FindGameObjectWithTag("targetforpeople");
        anim.SetBool("run", true);        
        agent.destination = target.transform.position;
        
    }
    // Update is called once per frame
    void Update()
    {
        distance = Vector3.Distance(transform.position, Player.transform.position);
        if (distance > 60)
        {
            // Removed this way, it isn't added to the man count.
            Destroy(gameObject);
        }
        if(distance < 5 && once && LevelSelection.instance.CurrentLevel % 2 == 0)
        {
            anim.SetTrigger("evade");
            once = false;
        }
    }    
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "targetforpeople")
        {
            Destroy(gameObject);
        }
    }
    public void KnockDown()
    {
        Invoke("DestroyObject", 1.5f);
    }
    void DestroyObject()
    {
        GamePlay.instance.man++;
        GamePlay.instance.manText.text = GamePlay.instance.man.ToString();
        Destroy(gameObject);
    }
}
