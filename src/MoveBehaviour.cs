using UnityEngine;

public class MoveBehaviour : MonoBehaviour
{
    public static MoveBehaviour instance;
    // True while the attack button is held.
    public bool attack;

    void Awake()
    {
        instance = this;
    }
    void Update()
    {
        attack = Input.GetButton("Fire1");
    }
}
