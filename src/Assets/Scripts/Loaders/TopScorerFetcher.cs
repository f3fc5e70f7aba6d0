/*
 * Fetches the global top score from a score server and stores the top name, country and score in
 * static fields shared across scenes.
 */
using UnityEngine;

public class TopScorerFetcher : MonoBehaviour {



	public static string mGlobaltopScorerName = null;
	public static string mGlobaltopCountryName;
	public static string mGlobaltopScore;

	LoadTextFromServer server ;

	// Use this for initialization
	void Start () {



		// && binds tighter than ||, so this fetches when nothing has been fetched yet, or whenever
		// a refetch is requested.
		if(server == null && mGlobaltopScore == null || SubmitScoreHandler.mIsRefetchData)
		{


		server = new LoadTextFromServer();
		server._mTextLoaderEvent += new LoadTextFromServer.TextureLoaderDelegate(Top10PlayersLoaded);
		server.StartTextLoading(
				"http://scores.example/score/TopTenScore.aspx?mode=1&ecount=10&order=desc&Gamecode=" + 
			SubmitScoreHandler.mGameCode
						,this ,true);
		}
	}

	public void RefreshScore()
	{
		
		if(server == null)
		{
			server = new LoadTextFromServer();
		}
		// Removing the handler before adding it keeps exactly one subscription, however often
		// RefreshScore runs.
		server._mTextLoaderEvent -= new LoadTextFromServer.TextureLoaderDelegate(Top10PlayersLoaded);
		server._mTextLoaderEvent += new LoadTextFromServer.TextureLoaderDelegate(Top10PlayersLoaded);
		server.StartTextLoading(
			"http://scores.example/score/TopTenScore.aspx?mode=1&ecount=10&order=desc&Gamecode=" + 
			SubmitScoreHandler.mGameCode
			,this ,true);

	

	}
	
	public void Top10PlayersLoaded(string aText)
	{
		// Appending a tag guarantees that a < exists, so the first split segment is the score
		// line. E.g. Player1#CountryA#500 gives name Player1, country CountryA and score 500.
		// Fewer than three #-separated fields resets the values to Not found and 0.
		aText=aText+"</br>";
		try
		{
			string[] splittedDataArray = aText.Split('<');
			string[] splittedScoreData = splittedDataArray[0].Split('#');

			if(splittedScoreData.Length >= 3)
			{
                mGlobaltopScorerName = splittedScoreData[0];
				mGlobaltopCountryName = splittedScoreData[1];
				mGlobaltopScore = splittedScoreData[2];
			}
			else
			{
				mGlobaltopScorerName = "Not found";
				mGlobaltopCountryName = "Not found";
				mGlobaltopScore = "0";
			}
		}
		catch(System.Exception e)
		{
			mGlobaltopScorerName = "Not found";
			mGlobaltopCountryName = "Not found";
			mGlobaltopScore = "0";
		}


		Debug.Log(mGlobaltopScore);
	}


	// Update is called once per frame
	void Update () {
	
	}

}
