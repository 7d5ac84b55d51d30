/*
 * Places one copy of each weapons prefab at a distinct random point tagged WeaponSpawnPoint,
 * rotated -90 about X. used marks points that are taken, and the draw repeats until it hits a free
 * one.
 */
using UnityEngine;

public class WeaponCreator : MonoBehaviour {

	public GameObject[] weapons;
	GameObject[] points;

	bool[] used;

	// Use this for initialization
	void Start () {
		points = GameObject.FindGameObjectsWithTag ("WeaponSpawnPoint");
		used = new bool[points.Length];
		foreach (GameObject w in weapons) {
			int i = Random.Range(0, points.Length);
			while(used[i])
				i = Random.Range(0, points.Length);
			used[i] = true;
			GameObject go = (GameObject)Instantiate(w, points[i].transform.position, Quaternion.Euler(-90, 0, 0));
			// Removing the destructor from the spawned copy keeps the weapon from being destroyed
			// on a timer.
			Destroy(go.GetComponent<UnityStandardAssets.Utility.TimedObjectDestructor>());
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
