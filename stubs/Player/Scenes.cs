// The host's scene list: the objects that hold the game's scripts in each scene, in start order, with the
// inspector values they need (clips and textures are blank placeholders). Every other object comes from GameObject.Find.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class Scenes
{
	public static void Register()
	{
		Engine.mScenes["Splash_Scene"] = Splash;
		Engine.mScenes["Main_Menu_Scene"] = MainMenu;
		Engine.mScenes["Selection_Scene"] = Selection;
		Engine.mScenes["Game_Play_Scene"] = GamePlay;
	}

	static GameObject Add(string aName, params Type[] aScripts)
	{
		GameObject lObject = new GameObject(aName);
		foreach (Type lScript in aScripts)
		{
			lObject.AddComponent(lScript);
		}
		return lObject;
	}

	static GameObject AddChild(GameObject aParent, string aName, params Type[] aComponents)
	{
		GameObject lChild = Add(aName, aComponents);
		lChild.transform.parent = aParent.transform;
		return lChild;
	}

	// Set as Unity's serializer does, private [SerializeField] fields included.
	static void Inspector(GameObject aObject, string aField, object aValue)
	{
		// Values are set on the object's last script only after AddComponent has returned, whereas
		// Unity restores inspector values before the script's Awake runs.
		MonoBehaviour lScript = aObject.mComponents.OfType<MonoBehaviour>().Last();
		lScript.GetType().GetField(aField, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(lScript, aValue);
	}

	static AudioClip[] Clips(string aPrefix, int aCount)
	{
		return Enumerable.Range(1, aCount).Select(i => new AudioClip { name = aPrefix + i }).ToArray();
	}

	static void Splash()
	{
		Add("LanguageLoader", typeof(LanguageLoader));
		Add("textureloadertag", typeof(TextureLoader)).tag = "textureloadertag";
		Inspector(Add("AudioSourceBackgroundMusic", typeof(BackgroundMusicHandler)), "_AudioClips", Clips("music", 2));
		Inspector(Add("OneShotAudioPlayer", typeof(OneShotAudioPlayer)), "_AudioClips", Clips("click", 1));
		Add("PaidFileHandler", typeof(PaidFileHandler));
		Add("StartAdsHandler", typeof(StartAdsHandler));
	}

	static void MainMenu()
	{
		Add("Main Camera", typeof(MainMenuHandler));
		Add("ElnonorExitEntryDialog", typeof(EntryExitDialogHandler));
		Add("RateUsCanvas", typeof(RateUsHandler));
		GameObject lBoard = Add("LeaderBoardDlg", typeof(ScoreModuleHandler));
		for (int i = 1; i <= 10; i++)
		{
			GameObject lPlayer = AddChild(lBoard, "ScoreBoardPlayer" + i, typeof(Image));
			AddChild(lPlayer, "PlayerNameScore" + i, typeof(Text));
			AddChild(lPlayer, "PlayerCountry" + i, typeof(Text));
			AddChild(lPlayer, "PlayerFlag" + i, typeof(Image));
		}
		GameObject lContent = AddChild(Add("LanguageSelectDialog", typeof(LanguageSelectionDlg)), "LanguagePanelContent");
		for (int i = 1; i <= 11; i++)
		{
			AddChild(lContent, "Language" + i, typeof(Button), typeof(Text));
		}
	}

	static void Selection()
	{
		Add("SelectLevelHandler", typeof(SelectLevelHandler));
		Inspector(Add("Loading", typeof(LoadingScriptOnAdd)), "_TextureBg", new Texture2D(1, 1));
	}

	static void GamePlay()
	{
		Add("Main Camera", typeof(GamePlayHandler), typeof(TopScorerFetcher));
		Add("Player", typeof(TriggerHandler), typeof(AnimationEventHandler));
		Add("GameOverPassAnim", typeof(AnimationEventHandler));
		Inspector(Add("AudioSourceForEvents", typeof(AudioPlayerHandler)), "_AudioClips", Clips("effect", 10));
		Add("SubmitScoreDlg", typeof(SubmitScoreHandler));
	}
}
