/*
 * Reacts to each 2D trigger entered, by the other collider's tag: coin, ground and finish tags set
 * the static mCollideNo that every instance shares, jump and down tags set GamePlayHandler's
 * static state fields, and an obstacle calls GameOverTrigger on the Main Camera's GamePlayHandler.
 */
using UnityEngine;

public class TriggerHandler : MonoBehaviour
{
	public const int RIGHT = 1;
	public const int RUN = 2;
	public const int STATE_COMPLETE = 3;
	public const int COMPLETE = 4;
	public const int MIN_SHORT_JUMP = 5;
	public const int SHORT_JUMP = 6;
	public const int LONG_JUMP = 7;
	public const int FLYING_JUMP = 8;
	public const int SHORT_DOWN = 9;
	public const int LONG_DOWN = 10;
	public static int mCollideNo = 0;

	void OnTriggerEnter2D (Collider2D aCollider)
	{
		switch (aCollider.tag) {
			case "Coin":
				mCollideNo = RIGHT;
				// The coin is also deactivated so its trigger stops firing; a tag with no case
				// here changes nothing.
				aCollider.gameObject.SetActive (false);
				break;

			case "Ground":
				mCollideNo = RUN;
				break;

			case "StateComplete":
				mCollideNo = STATE_COMPLETE;
				break;

			case "Complete":
				mCollideNo = COMPLETE;
				break;

			case "MinShortJump":
				GamePlayHandler.mPlayerState = MIN_SHORT_JUMP;
				break;

			case "ShortJump":
				GamePlayHandler.mPlayerState = SHORT_JUMP;
				break;

			case "LongJump":
				GamePlayHandler.mPlayerState = LONG_JUMP;
				break;

			case "FlyingJump":
				GamePlayHandler.mPlayerState = FLYING_JUMP;
				break;

			case "LongDown":
				GamePlayHandler.mDownState = LONG_DOWN;
				break;

			case "Obstacle":
				GameObject.Find ("Main Camera").GetComponent<GamePlayHandler> ().GameOverTrigger ();
				break;
		}
	}
}
