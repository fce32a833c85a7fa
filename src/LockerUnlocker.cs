using UnityEngine;

public class LockerUnlocker : MonoBehaviour {

	public GameObject[] allLocks;

	// Use this for initialization
	void Start () {	

		EnableAllClearLevels(PlayerPrefs.GetInt("ClearedLevels",0));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void EnableAllClearLevels(int noOfLevelsClear)
	{
		// The bound is inclusive. With 2 cleared levels, locks 0, 1 and 2 are hidden, which opens
		// the next level.
		for (int i = 0; i <= noOfLevelsClear; i++) {
			allLocks[i].SetActive(false);	
		}
	}
}
