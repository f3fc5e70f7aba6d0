/*
 * Level picker: Escape goes back to the main menu, and a level button opens its level only once
 * the player's total coins reach that level's price, storing the choice in the static
 * mCurrentLevel and handing the scene change to the loading script's flags.
 */
using UnityEngine;

public class SelectLevelHandler : MonoBehaviour
{
	public enum EActiveLevel
	{
		ELevel_1,
		ELevel_2,
		ELevel_3,
		ELevel_4
	}

	public const int SECOND_LEVEL_COINS = 50;
	public const int THIRD_LEVEL_COINS = 100;
	public const int FOURTH_LEVEL_COINS = 150;
	public static EActiveLevel mCurrentLevel = EActiveLevel.ELevel_1;

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel ("Main_Menu_Scene");
		}
	}

	public void ButtonClicked (int aLevel)
	{
		if (BackgroundMusicHandler.mIsMusic) {
			GameObject.Find ("OneShotAudioPlayer").GetComponent<OneShotAudioPlayer> ().PlayOneShot (0);
		}

		int[] levelCoins = { 0, SECOND_LEVEL_COINS, THIRD_LEVEL_COINS, FOURTH_LEVEL_COINS };
		// aLevel counts from 1, so button 3 costs levelCoins[2] = 100 coins, and level 1 costs 0,
		// so it opens with any total that is not negative.
		if (GamePlayHandler.GetTotalCoins () < levelCoins [aLevel - 1]) {
			AlertHandlerPlugin.GetInstance ().showMsg ("Collect " + levelCoins [aLevel - 1] + " coins to unlock this level");
			return;
		}

		mCurrentLevel = (EActiveLevel)(aLevel - 1);
		InitializeAddHandler._Screen = "Game_Play_Scene";
		LoadingScriptOnAdd._isLoadingScene = true;
	}
}
