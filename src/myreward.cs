/*
 * Holds an integer reward that SetAttack shows on the scoreboard.
 */
using UnityEngine;

public class myreward : MonoBehaviour {

	public	int reward;
}
