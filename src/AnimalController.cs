/*
 * Drives a wandering animal that every five seconds picks idle or walking, and runs along a
 * NavMesh path toward target once the static isRun flag is set. Start launches MoveRandomly, which
 * restarts itself after each choice, and Update turns the flags it sets into movement each frame.
 * Because isRun is static, setting it (BreakGate does when its gate breaks) sends every instance
 * running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.AI;
using UnityEngine;

public class AnimalController : MonoBehaviour
{
    /// <summary>
    /// Holds the last instance to run Awake; each new one overwrites it.
    /// </summary>
    public static AnimalController instance;
    public static bool isRun;
    public bool isWalk;
    public bool isIdle;
    public float walkSpeed;
    public float runSpeed;
    public float turnAngle;
    public Vector3 COM;
    public int randomNumber;
    public GameObject target;
    public float speed;    
    public NavMeshAgent agent;
    public Animation anim;

    // Use this for initialization
    void Awake()
    {
        instance = this;     
    }
    void Start()
    {
        StartCoroutine("MoveRandomly");
        agent = GetComponent<NavMeshAgent>();
        anim = gameObject.GetComponent<Animation>();
    }
    void Update()
    {
        if (isRun)
        {
            StopCoroutine("MoveRandomly");
              
            // The destination is set again every frame so the agent keeps following target as it
            // moves, and the coroutine is stopped first so it can't pick idle or walk again.
            agent.destination = target.transform.position;
            anim.Play("Run");
        }
        if (isWalk)
        {
            if (randomNumber == 1)
            {
                transform.Translate(0, 0, walkSpeed * Time.deltaTime);
            }
            else if (randomNumber == 2)
            {
                transform.Translate(0, 0, walkSpeed * Time.deltaTime);
                transform.Rotate(0, turnAngle * Time.deltaTime, 0);
            }
            else if (randomNumber == 3)
            {
                transform.Translate(0, 0, walkSpeed * Time.deltaTime);
                transform.Rotate(0, -turnAngle * Time.deltaTime, 0);
            }
        }
    }
    IEnumerator MoveRandomly() 
    {        
        yield return new WaitForSeconds(5.0f);
        // The integer upper bound is exclusive, so choice is only 1 (idle) or 2 (walk).
        int choice = Random.Range(1, 3);      //1,3
        switch (choice)
        {           
            case 1:
            //idle
            isIdle = true;
            isWalk = false;
            isRun = false;
            anim.Play("Idle");
            break;
            case 2:
            //walk
            isIdle = false;
            isWalk = true;
            isRun = false;
            anim.Play("Walk"); 
            // Gives 1, 2 or 3, which Update reads as straight ahead, turning by +turnAngle or
            // turning by -turnAngle degrees per second.
            randomNumber = Random.Range(1, 4);
            break;
        }
        StartCoroutine("MoveRandomly");
    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "walls" || other.gameObject.tag == "Enemy")
        {
            transform.Rotate(0.0f, 180.0f, 0.0f);
        }
    }
}
