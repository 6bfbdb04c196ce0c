/*
 * Serializable per-level record holding a float, a GameObject and an int.
 */
using UnityEngine;

[System.Serializable]
public class Levels
{
	
	public float	Time;
	public GameObject LevelData;
	public int		man;
}
