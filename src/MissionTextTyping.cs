/*
 * Types the current level's story into a UI Text one character per frame, destroying itself after
 * five seconds or when ok is called.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MissionTextTyping : MonoBehaviour {
	public Text txt;
	public string[] story;
	public float timefordestroy;
	// Use this for initialization
	void Awake()
	{
			
		Destroy(this.gameObject,5);
		txt.text = string.Empty;
		StartCoroutine("PlayText");
		
	}
	IEnumerator PlayText()
	{
		yield return new WaitForSeconds(0.0f);
		// CurrentLevel is 1-based, so level 1 reads story[0].
		string s = story [LevelSelection.instance.CurrentLevel - 1];
		for(int i =0;i<s.Length;i++)
		{
			

			txt.text = txt.text + s [i];
			yield return null;

		}


	}
	public void ok()
	{
		Destroy(this.gameObject);
	}
}
