/*
 * Spins a sprite and drifts it left while gameplay runs. After a 1.5 second delay it swaps in the
 * sprite named by mResourceName.
 */
using UnityEngine;
using System.Collections;

public class MoveCutter : MonoBehaviour {

	public string mResourceName;
	// Use this for initialization
	void Start () {


		StartCoroutine (HandleStart ());

	}

	Vector3 mObjectPos;
	// Update is called once per frame
	void Update () {
		if (GamePlayHandler.mIsRun == false) {
						return;
				}


		// Steps are per frame, so speed depends on frame rate: 1.2 degrees and 0.01 units each
		// frame.
		gameObject.transform.Rotate (0, 0, 1.2f);
		mObjectPos = gameObject.transform.position;
		mObjectPos.x -= 0.01f;
		gameObject.transform.position = mObjectPos;
	}

	IEnumerator HandleStart()
	{
		yield return new WaitForSeconds (1.5f);
		
		if (mResourceName == string.Empty) {
		
			mResourceName = "game_play/cutter";	
				}
		
		this.gameObject.GetComponent<SpriteRenderer> ().sprite = 
			Resources.Load (mResourceName, typeof(Sprite)) as Sprite;
	}
}
