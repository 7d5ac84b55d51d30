using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a Text reference; Start and Update do nothing.
/// </summary>
public class ScoreLoad : MonoBehaviour {

	public Text text;

	// Use this for initialization
	void Start () {
		try {
		} catch {
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
