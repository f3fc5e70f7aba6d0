/*
 * Scrolls the object left 0.025 units per frame while gameplay runs, starting from the position
 * cached at Start.
 */
using UnityEngine;

public class SceneMoveHandler : MonoBehaviour {

	public Vector3 mObjectPos;
	void Start () {

		mObjectPos = transform.position;
		

	}
	
	void Update () {
		if (GamePlayHandler.mIsRun == false) {
			return;
		}

		mObjectPos.x -= 0.025f;
		transform.position = mObjectPos;  


	}
}
