/*
 * Serializable unlock flag for one car; new instances start locked.
 */
using UnityEngine;

[System.Serializable]
public class CarData 
{
    public bool unlocked;

    public CarData()
    {
        unlocked = false;
    }
}
