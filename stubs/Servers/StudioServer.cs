// Stand-in for the studio's web servers (scores, flags, votes, ad settings, installer check, promos):
// one small HTTP server on 127.0.0.1, reached as the HTTP proxy so that the game's addresses stay as written.
// It answers by path, whatever the host name. Scores and votes are kept in memory for the run.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

namespace Servers
{
	public class StudioServer
	{
		class Score
		{
			public string mName;
			public string mCountry;
			public int mScore;
		}

		const string AD_SETTINGS = "wall=1#facebook=1#valtano_fb_placement#google=ca-app-pub-valtano/1001#wait=111#mobvista=mv_unit_7#mvapp=mv_app_7#percentage=50";
		const string PROMO_LIST = "<xml><ClickUrl>com.example.promoone</ClickUrl><ClickUrl>com.example.promotwo</ClickUrl></xml>";

		Dictionary<string, List<Score>> mScores = new Dictionary<string, List<Score>>();
		int[] mVotes = new int[3];
		TcpListener mListener;

		public int Port
		{
			get { return ((IPEndPoint)mListener.LocalEndpoint).Port; }
		}

		public static StudioServer Start()
		{
			StudioServer lServer = new StudioServer { mListener = new TcpListener(IPAddress.Loopback, 0) };
			lServer.mListener.Start();
			new Thread(lServer.Serve) { IsBackground = true }.Start();
			return lServer;
		}

		void Serve()
		{
			while (true)
			{
				using (TcpClient lClient = mListener.AcceptTcpClient())
				using (NetworkStream lStream = lClient.GetStream())
				{
					StreamReader lReader = new StreamReader(lStream, Encoding.ASCII);
					string[] lRequest = (lReader.ReadLine() ?? string.Empty).Split(' ');
					string lHost = "localhost";
					for (string lLine = lReader.ReadLine(); !string.IsNullOrEmpty(lLine); lLine = lReader.ReadLine())
					{
						if (lLine.StartsWith("Host:", StringComparison.OrdinalIgnoreCase))
						{
							lHost = lLine.Substring(5).Trim();
						}
					}
					Uri lUri = new Uri(new Uri("http://" + lHost), lRequest.Length > 1 ? lRequest[1] : "/");
					byte[] lBody;
					string lType;
					int lStatus = Answer(lUri, out lBody, out lType);
					string lHead = "HTTP/1.1 " + lStatus + (lStatus == 200 ? " OK" : " Not Found") + "\r\nContent-Type: " + lType
						+ "\r\nContent-Length: " + lBody.Length + "\r\nConnection: close\r\n\r\n";
					lStream.Write(Encoding.ASCII.GetBytes(lHead));
					lStream.Write(lBody);
				}
			}
		}

		int Answer(Uri aUri, out byte[] aBody, out string aType)
		{
			string lPath = aUri.AbsolutePath;
			var lQuery = HttpUtility.ParseQueryString(aUri.Query);
			aType = "text/plain";
			string lText = null;
			lock (this)
			{
				if (lPath == "/score/TopTenScore.aspx")
				{
					lText = Scores(lQuery["Gamecode"] ?? string.Empty, lQuery["Name"], lQuery["Country"], lQuery["Score"]);
				}
				else if (lPath == "/CountryFlag/Getflag.aspx")
				{
					lText = "http://" + aUri.Authority + "/CountryFlag/flags/" + Uri.EscapeDataString(lQuery["country"] ?? string.Empty) + ".png";
				}
				else if (lPath == "/admin/word_search_db.php" && lQuery["game_code"] == "voting")
				{
					int lCandidate = int.Parse(lQuery["level_no"]);
					if (lQuery["score"] != null)
					{
						mVotes[lCandidate] = int.Parse(lQuery["score"]);
						lText = string.Empty;
					}
					else
					{
						lText = mVotes[1] + "#" + mVotes[2];
					}
				}
				else if (lPath == "/admin/status_files/get_ads_visibility_status.php")
				{
					lText = AD_SETTINGS;
				}
				else if (lPath == "/adsserver/get_ads_visibility_status.php")
				{
					lText = "1";
				}
				else if (lPath == "/full_file_ads/get_installer_name.php")
				{
					lText = "0";
				}
				else if (lPath == "/app_content/promotion/installed_confirmation.php")
				{
					lText = "ok";
				}
				else if (lPath.EndsWith("/LargeAdsPromo/getPromoDetails.xml"))
				{
					lText = PROMO_LIST;
				}
			}
			if (lText != null)
			{
				aBody = Encoding.UTF8.GetBytes(lText);
				return 200;
			}
			if (lPath.EndsWith(".png") && (lPath.Contains("/LargeAdsPromo/") || lPath.StartsWith("/CountryFlag/flags/")))
			{
				aType = "image/png";
				aBody = lPath.Contains("/LargeAdsPromo/") ? BlankPng(400, 344) : BlankPng(64, 64);
				return 200;
			}
			aBody = Encoding.UTF8.GetBytes("Not Found");
			return 404;
		}

		// Stores a score and answers its rank, or lists the game's top ten.
		string Scores(string aGameCode, string aName, string aCountry, string aScore)
		{
			if (!mScores.ContainsKey(aGameCode))
			{
				mScores[aGameCode] = new List<Score>();
			}
			List<Score> lScores = mScores[aGameCode];
			if (aName == null || aCountry == null || aScore == null)
			{
				return string.Concat(lScores.Take(10).Select(s => s.mName + "#" + s.mCountry + "#" + s.mScore + "<br/>"));
			}
			Score lScore = new Score { mName = aName, mCountry = aCountry, mScore = int.Parse(aScore) };
			int lIndex = lScores.FindIndex(s => s.mScore < lScore.mScore);
			lIndex = lIndex < 0 ? lScores.Count : lIndex;
			lScores.Insert(lIndex, lScore);
			return aName + "#" + aCountry + "#" + aScore + "#" + (lIndex < 10 ? lIndex + 1 : 0) + "<br/>";
		}

		static byte[] BlankPng(int aWidth, int aHeight)
		{
			MemoryStream lPng = new MemoryStream();
			lPng.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] lHeader = new byte[13];
			BigEndian(lHeader, 0, aWidth);
			BigEndian(lHeader, 4, aHeight);
			lHeader[8] = 8;
			lHeader[9] = 6;
			MemoryStream lPixels = new MemoryStream();
			using (ZLibStream lZip = new ZLibStream(lPixels, CompressionLevel.Optimal))
			{
				lZip.Write(new byte[(aWidth * 4 + 1) * aHeight]);
			}
			Chunk(lPng, "IHDR", lHeader);
			Chunk(lPng, "IDAT", lPixels.ToArray());
			Chunk(lPng, "IEND", new byte[0]);
			return lPng.ToArray();
		}

		static void Chunk(MemoryStream aPng, string aType, byte[] aData)
		{
			byte[] lChunk = new byte[aData.Length + 12];
			BigEndian(lChunk, 0, aData.Length);
			Encoding.ASCII.GetBytes(aType).CopyTo(lChunk, 4);
			aData.CopyTo(lChunk, 8);
			uint lCrc = 0xFFFFFFFF;
			for (int i = 4; i < lChunk.Length - 4; i++)
			{
				lCrc ^= lChunk[i];
				for (int k = 0; k < 8; k++)
				{
					lCrc = (lCrc >> 1) ^ (0xEDB88320 & (uint)-(int)(lCrc & 1));
				}
			}
			BigEndian(lChunk, lChunk.Length - 4, (int)~lCrc);
			aPng.Write(lChunk);
		}

		static void BigEndian(byte[] aBytes, int aAt, int aValue)
		{
			aBytes[aAt] = (byte)(aValue >> 24);
			aBytes[aAt + 1] = (byte)(aValue >> 16);
			aBytes[aAt + 2] = (byte)(aValue >> 8);
			aBytes[aAt + 3] = (byte)aValue;
		}
	}
}
