/*
 * Controls an animal that wanders at random until the player comes within 15 units, then faces the
 * player and plays attack or hit moves. MoveRandomly picks a walking state every five seconds, and
 * Update turns that state into movement each frame. Attack checks the distance once a second,
 * keeping isAttacking set while the player is close and handing control back to MoveRandomly once
 * the player is not. In Update, isAttacking takes precedence over the walk flags, and the animator
 * bools walkfront, walkback, attack and hit follow the chosen state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.AI;
using UnityEngine;

public class AnimalController2 : MonoBehaviour
{ 
    public bool isWalkFront;
    public bool isWalkBack;
    public bool isIdle;
    public bool isDead;
    public bool isAttacking;
    public bool isRunner;
    public bool move = true;
    public bool canattack;
    public bool dead;
    public float walkSpeed;
    public float runSpeed;
    public float turnAngle;
    public Vector3 COM;
    public int randomNumber;
    public float life;
    public float dist;
    public float heatlhlimit;
    public float fade;
    public bool animalhealthbarbool;
    public GameObject player;
    public NavMeshAgent agent;
    public Animator anim;
    public GameObject position1;
    public GameObject position2;

    // Use this for initialization
    void Start()
    {
        // Looked up once by tag; Update reads its position every frame to get dist.
        player = GameObject.FindGameObjectWithTag("Player");
        StartCoroutine("MoveRandomly");
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        dead = true;
        canattack = true;
    }
    // Update is called once per frame
    void Update()
    {
        // Under 15 units this starts one Attack coroutine; canattack is true again once it ends.
        dist = Vector3.Distance(player.transform.position, transform.position);
        if (dist < 15 && canattack)
        {
            canattack = false;
            StartCoroutine("Attack");
        }
        //change the center of mass
        transform.GetComponent<Rigidbody>().centerOfMass = COM;
        if (isAttacking)
        {
            transform.LookAt(player.transform);            
            anim.SetBool("walkback", false);
            anim.SetBool("walkfront", false);
            // Move is only reached inside the agent's stopping distance, once until its attack or
            // hit flag clears; farther away the animal just keeps facing the player.
            if (dist <= agent.stoppingDistance && !anim.GetBool("attack") && !anim.GetBool("hit"))
            {
                Move();
            }
            else
            {
                transform.LookAt(player.transform);
            }            
        }
        else if (isWalkFront)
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
        else if (isWalkBack)
        {
            if (randomNumber == 1)
            {
                // These are the same three steering modes as walking forward, with the translation
                // negated so the animal backs up.
                transform.Translate(0, 0, -walkSpeed * Time.deltaTime);
            }
            else if (randomNumber == 2)
            {
                transform.Translate(0, 0, -walkSpeed * Time.deltaTime);
                transform.Rotate(0, turnAngle * Time.deltaTime, 0);
            }
            else if (randomNumber == 3)
            {
                transform.Translate(0, 0, -walkSpeed * Time.deltaTime);
                transform.Rotate(0, -turnAngle * Time.deltaTime, 0);
            }
        }
    }
    IEnumerator MoveRandomly()          // its a movement pattern when it was IDLE
    {
        yield return new WaitForSeconds(5.0f);
        // The integer upper bound is exclusive, so choice is 1, 2 or 3: idle, walk forward or walk
        // back.
        int choice = Random.Range(1, 4);      //1,4
        switch (choice)
        {
            case 1:
            //idle
            isIdle = true;
                isWalkFront = false;
                isWalkBack = false;
            anim.SetBool("walkback", false);
            anim.SetBool("walkfront", false);
                break;
            case 2:
            //walk
            
            isIdle = false;
                isWalkFront = true;
                isWalkBack = false;
            anim.SetBool("walkback", false);
            anim.SetBool("walkfront", true);
            // 1 walks straight, 2 turns by +turnAngle and 3 by -turnAngle degrees per second in
            // Update.
            randomNumber = Random.Range(1, 4);            
                break;
            case 3:
            //walk back
            
            isIdle = false;
                isWalkFront = false;
                isWalkBack = true;
            anim.SetBool("walkfront", false);
            anim.SetBool("walkback", true);
            randomNumber = Random.Range(1, 4);            
                break;
        }
        // Restarting itself after each choice keeps the wandering going until StopCoroutine with
        // this name ends it.
        StartCoroutine("MoveRandomly");
    }
    IEnumerator Attack()        // attack pattern when it was near to the player
    {
        yield return new WaitForSeconds(1.0f);
        if (dist < 15)
        {
            // Stopped while the player is near, so no later wander choice changes the walk flags
            // during an attack.
            StopCoroutine("MoveRandomly"); 
            isAttacking = true;
            // Chains the next check one second later; each run ends after starting the next, so
            // only one check is pending at a time.
            StartCoroutine("Attack");
        }
        else
        {
            StopCoroutine("Attack");
            isAttacking = false;
            agent.ResetPath();
            isIdle = false;
            // randomNumber keeps its last value, so the animal walks forward in its previous
            // steering mode until MoveRandomly's next pick five seconds later.
            isWalkFront = true;
            canattack = true;
            // Resumes wandering once the player is 15 units or more away, as the only wander loop.
            StopCoroutine("MoveRandomly");
            StartCoroutine("MoveRandomly");            
        }
    }
    /// <summary>
    /// After one second it stops wandering and anything started as run, makes the Rigidbody
    /// kinematic so physics no longer moves it, and plays Death on a legacy Animation component
    /// instead of the Animator.
    /// </summary>
    IEnumerator death()
    {
        yield return new WaitForSeconds(1.0f);
        StopCoroutine("MoveRandomly");
        StopCoroutine("run");
        isWalkFront = false;
        isIdle = false;
        GetComponent<Rigidbody>().isKinematic = true;
        transform.GetComponent<Animation>().Play("Death");
        
        StopCoroutine("death");
    }
    public void healthbardeactive()
    {    
    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "walls" || other.gameObject.tag == "Enemy")
        {
            transform.Rotate(0.0f, 180.0f, 0.0f);
        }
    }
    public void Move()
    {
        // Picks 1 to 5 with equal odds. 1 or 2 (two chances in five) jumps to position1 or
        // position2 and sets attack for 0.7 s; 3 to 5 (three in five) stays in place and sets hit
        // for 2 s. While either bool is set, Update doesn't call Move again.
        int choice = Random.Range(1, 6);
        switch (choice)
        {
            case 1:
                transform.position = position1.transform.position;
                anim.SetBool("attack", true);
                Invoke("AttackFalse", 0.7f); 
                Debug.Log("1");
                break;
            case 2:
                transform.position = position2.transform.position;
                anim.SetBool("attack", true);
                Invoke("AttackFalse", 0.7f);
                Debug.Log("2");
                break;
            case 3:
                transform.position = transform.position;
                anim.SetBool("hit", true);
                Invoke("HitFalse", 2f);
                Debug.Log("3");
                break;
            case 4:
                transform.position = transform.position;
                anim.SetBool("hit", true);
                Invoke("HitFalse", 2f);
                Debug.Log("4");
                break;
            case 5:
                transform.position = transform.position;
                anim.SetBool("hit", true);
                Invoke("HitFalse", 2f);
                Debug.Log("5");
                break;
        }
    }
    /// <summary>
    /// Called by Invoke from Move; clearing hit lets Update pick the next move.
    /// </summary>
    public void HitFalse()
    {
        anim.SetBool("hit", false);
    }
    public void AttackFalse()
    {
        anim.SetBool("attack", false);
    }
}
