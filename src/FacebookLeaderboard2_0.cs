/*
 * Shows a scrollable leaderboard of Facebook scores for this app, with a rank, profile picture,
 * name and score for each player. Start sets up Facebook and the GUI styles. Once the player is
 * logged in, Update requests the app's scores once, then fetches profile pictures one at a time,
 * waiting for each callback before the next. The callbacks fill parallel lists that share one row
 * index: user ID, name (the inherited friendName), score, and picture. OnGUI draws one column per
 * list and shows the logged-in player's row in yellow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook;
using Facebook.MiniJSON;

/// <summary>
/// Inherits FBInit, friendName and profilePicGrabSuccess from FacebookLogin, so names gathered here
/// go into the base class's list.
/// </summary>
public class FacebookLeaderboard2_0 : FacebookLogin {

		/// <summary>
		/// Changed in two places: Update adds touch-drag distances to it, and OnGUI writes back the
		/// value returned by BeginScrollView.
		/// </summary>
		public Vector2 scrollPosition;

		public Font leaderboardPlayerNameFont;
		public Texture2D myProfilePic;

		/// <summary>
		/// True means no picture request is waiting for a reply. It starts true so Update can send
		/// the first request, is cleared when a request is sent, and is set again in the picture
		/// callback.
		/// </summary>
		private bool rowPicObtained = true;
		private bool rowScoreObtained = true;

		private string myUserName;
		private Texture2D profilePicture;

		/// <summary>
		/// Row index i in this list matches index i in friendUserID, FBScores and friendName. The
		/// order holds only because one picture request at a time is sent, in ID order.
		/// </summary>
		private ArrayList FBFriendsProfilePictures = new ArrayList();
		private ArrayList FBScores = new ArrayList();
		private ArrayList friendUserID = new ArrayList();

		private ArrayList userDetailsArrayList = new ArrayList();

		/// <summary>
		/// Gets one true for each picture received. The GUI reads an index here to decide whether
		/// that row's picture is drawn yet.
		/// </summary>
		private ArrayList pictureReady = new ArrayList();

		private Dictionary<string, object> myFriends = new Dictionary<string, object>();

		private Dictionary<string, object> friendDict = new Dictionary<string, object>();
		private Dictionary<string, string> friend = new Dictionary<string, string>();

		private int currentPicIndex = 0;
		private int currentScoreIndex = 0;
		private string currentUserID;

		private bool gotFriends = false;
		private bool displayLeaderBoard = false;
		private bool gotFriendPics = false;
		private bool gotScores = false;
		private bool gotPics = false;
		private bool picCommandCalled = false;
		private bool scoreCommandCalled = false;
		private bool gotScoresCalled = false;
		private bool displayRow_pic = false;
		private bool displayRow_score = false;

		private bool friendsFound = false;
		private bool ranOnce = false;

		//Leaderboard Variables
		public int leaderboardFriendCount = 50;

		//Styles
		private GUIStyle imageSettings = new GUIStyle();
		private GUIStyle guiStyle = new GUIStyle();
		private GUIStyle rankStyle = new GUIStyle();
		private GUIStyle scoreStyle = new GUIStyle();

		private GUIStyle myStatsGUIStyle = new GUIStyle();
		private GUIStyle myStatsRankStyle = new GUIStyle();
		private GUIStyle myStatsScoreStyle = new GUIStyle();

		//GUI TEXT
		public GUIText loadingText;
		public GUIText backToMainMenu;

		//Touch Input
		private Touch touch;

	void Start () {
		
		// FBInit's completion handler goes on to call the login, so a player who is not logged in
		// is asked to log in here.
		if(!FB.IsLoggedIn)
		{
			FBInit();
		}

		// All text styles share the font and size 75. Each white style has a yellow "myStats" twin
		// used for the logged-in player's row.
		guiStyle.alignment = TextAnchor.MiddleLeft;
		guiStyle.font = leaderboardPlayerNameFont;
		guiStyle.normal.textColor = Color.white;
		guiStyle.margin.top = 10;
		guiStyle.fontSize = 75;
		guiStyle.clipping = TextClipping.Clip;

		myStatsGUIStyle.alignment = TextAnchor.MiddleLeft;
		myStatsGUIStyle.font = leaderboardPlayerNameFont;
		myStatsGUIStyle.normal.textColor = Color.yellow;
		myStatsGUIStyle.margin.top = 10;
		myStatsGUIStyle.fontSize = 75;
		myStatsGUIStyle.clipping = TextClipping.Clip;

		//Score Style
		scoreStyle.alignment = TextAnchor.MiddleRight;
		scoreStyle.font = leaderboardPlayerNameFont;
		scoreStyle.normal.textColor = Color.white;
		scoreStyle.margin.top = 10;
		scoreStyle.fontSize = 75;
		scoreStyle.clipping = TextClipping.Clip;

		//Score My Stats Style
		myStatsScoreStyle.alignment = TextAnchor.MiddleRight;
		myStatsScoreStyle.font = leaderboardPlayerNameFont;
		myStatsScoreStyle.normal.textColor = Color.yellow;
		myStatsScoreStyle.margin.top = 10;
		myStatsScoreStyle.fontSize = 75;
		myStatsScoreStyle.clipping = TextClipping.Clip;

		//Rank Style
		rankStyle.alignment = TextAnchor.MiddleCenter;
		rankStyle.font = leaderboardPlayerNameFont;
		rankStyle.normal.textColor = Color.white;
		rankStyle.margin.top = 10;
		rankStyle.fontSize = 75;

		//My Stats Rank Style
		myStatsRankStyle.alignment = TextAnchor.MiddleCenter;
		myStatsRankStyle.font = leaderboardPlayerNameFont;
		myStatsRankStyle.normal.textColor = Color.yellow;
		myStatsRankStyle.margin.top = 10;
		myStatsRankStyle.fontSize = 75;

		imageSettings.margin.top = 10;
		imageSettings.margin.right = 1;
		imageSettings.alignment = TextAnchor.MiddleCenter;
		// The fixed width of 200 matches the 200-pixel width of the photo column boxes in OnGUI.
		imageSettings.fixedWidth = 200;

	}
	
	// Update is called once per frame
	void Update () {

		// Only the first touch scrolls. Its per-frame vertical movement is added straight to the
		// scroll offset.
		if (Input.touchCount > 0)
		{
			touch = Input.touches[0];
			if(touch.phase == TouchPhase.Moved)
			{
				scrollPosition.y += touch.deltaPosition.y;
			}
		}

		// The button must be held down while the pointer is over the backToMainMenu text; HitTest
		// checks the mouse position against it.
		if(Input.GetMouseButton(0) == true && backToMainMenu.HitTest(Input.mousePosition) == true)
		{
			Application.LoadLevel("MainMenu");
		}

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("MainMenu");
		}

		if(FB.IsLoggedIn)
		{
			//Get FriendUserID, FriendName, and Score at the same time

			if(!gotScores && !gotScoresCalled)
			{
				gotScoresCalled = true;
				getScores ();
			}

			// The while with break acts as an if: at most one picture request per frame, and none
			// while one is waiting. With three IDs, index 0 is requested, its callback sets
			// rowPicObtained, and only then is index 1 requested on a later frame.
			if(gotScores && rowPicObtained)
			{
				while(currentPicIndex < friendUserID.Count)
				{
					getUserProfilePicture((string)friendUserID[currentPicIndex]);
					picCommandCalled = true;
					rowPicObtained = false;
					currentPicIndex++;

					break;
				}//End while
			}
			
			// The leaderboard shows as soon as scores arrive. Pictures fill in later, because the
			// photo column draws a blank box for rows whose picture is missing.
			if(gotScores)
			{
				displayLeaderBoard = true;
			}
		}

	}//End update

	public void getScores ()
	{
		// The Graph API app-scores request returns scores for the player and for their friends who
		// use the app.
		FB.API (FB.AppId + "/scores", HttpMethod.GET, getScoresCallback);

	}//End getScores

	/// <summary>
	/// Reads the "data" array. Each entry holds a "user" object with "id" and "name", plus a
	/// "score". Each part is appended to its own list, so rows line up only when every entry has
	/// all three. gotScores is set on success and on error; after an error the lists stay empty and
	/// only the headers are drawn.
	/// </summary>
	public void getScoresCallback (FBResult result)
	{
		if(result.Error == null)
		{
			Debug.Log (result.Text);


			friend = new Dictionary<string, string>();

			myFriends = Json.Deserialize(result.Text) as Dictionary<string, object>;
			if(myFriends.ContainsKey("data")){
				Debug.Log("Contains the key!!!!");
			}
			object friendsH;

			Dictionary<string, object> dict = new Dictionary<string, object>();

			List<object> friendsList = new List<object>();

			// The cast assumes "data" was parsed as a list.
			friendsList = (List<object>)myFriends["data"];

			Debug.Log("friendsListCount"+friendsList.Count);


			if(friendsList.Count>0){


				for(int k=0;k<friendsList.Count;k++){

					Dictionary<string,object> keys = (Dictionary<string,object>) friendsList[k];

					if(keys.ContainsKey("user"))
					{
						Debug.Log ("Contains the userKey!!!");
						
						object userKeys;
						
						keys.TryGetValue("user", out userKeys);
						
						if((userKeys as Dictionary<string,object>).ContainsKey("id"))
						{
							Debug.Log("UserID 1: " + (userKeys as Dictionary<string,object>)["id"]);
							friendUserID.Add((userKeys as Dictionary<string,object>)["id"]);
						}
						
						if((userKeys as Dictionary<string,object>).ContainsKey("name"))
						{
							Debug.Log("Username 1: " + (userKeys as Dictionary<string,object>)["name"]);
							friendName.Add((userKeys as Dictionary<string,object>)["name"]);
						}
					}
					
					if(keys.ContainsKey("score"))
					{
						Debug.Log ("Contains the scoreKey!!!");

						Debug.Log("User 1 Score: " + keys["score"]);
						FBScores.Add(keys["score"]);
					}

					// The check runs after the entry is appended. With the default of 50, the loop
					// stops right after the 50th ID.
					if(friendUserID.Count >= leaderboardFriendCount)
					{
						break;
					}//End if

				}//End for

			}//End if
			gotScores = true;
		}
		else
		{
			Debug.Log(result.Error);
			gotScores = true;
		}//End if/else

	}//End getScoresCallback







	/// <summary>
	/// Requests the logged-in player's friend list, with names and IDs, from the Graph API; the
	/// callback appends the results.
	/// </summary>
	public void getFBFriends()
	{
		friendsFound = false;
		string query = "/me?fields=friends.fields(name,id)";
		
		FB.API(query, HttpMethod.GET, getFBFriendsCallBack);
	}//End FBFriends - Step 1 in the Friend's list

	/// <summary>
	/// Appends each friend's ID and name, then the player's own ID. The player's name is added
	/// later by getUserFullNameCallback, so the player's row ends up last in both lists.
	/// </summary>
	void getFBFriendsCallBack(FBResult result)
	{
		if(result.Error == null)
		{
			friend = new Dictionary<string, string>();
			
			myFriends = Json.Deserialize(result.Text) as Dictionary<string, object>;
			if(myFriends.ContainsKey("data")){
				Debug.Log("Contains the key!!!!");
			}
			object friendsH;

			List<object> friendsList = new List<object>();
			
			myFriends.TryGetValue("friends", out friendsH);

			Debug.Log("frindsH: " + friendsH);

			// When the reply has no "friends" key, friendsList stays empty and only the player's
			// own ID is added.
			if(friendsH != null)
				friendsList = (List<object>)((Dictionary<string,object>)friendsH)["data"];

			Debug.Log("friendsListCount"+friendsList.Count);

			for(int k=0;k<friendsList.Count;k++)
			{

				if(friendsList.Count>0)
				{
					friendDict = (Dictionary<string,object>)friendsList[k];
				
					friendUserID.Add((string)friendDict["id"]);
					
					friendName.Add((string)friendDict["name"]);

					Debug.Log(result.Text);
					Debug.Log("friend Count: " + friend.Count);
					Debug.Log(friend.ToString());
						
					
				
				}//End if
			}//End for

			friendUserID.Add(FB.UserId);
			getUserFullName(FB.UserId);

			if(friendUserID.Count >0)
			{
				
				for(int k=0;k<friendUserID.Count;k++)
				{
					string id = (string)friendUserID[k];
					
					Debug.Log (id);
				}//End of for loop

				Debug.Log("It works!!");

			}//End if
		}
		else
		{
			Debug.Log(result.Error);
		}

	}//End getFBFriendsCallback



	/// <summary>
	/// The query always targets /me, so the callback always receives the logged-in player's name.
	/// </summary>
	public void getUserFullName(string userID)
	{
		string query = "/me?fields=name";

		FB.API(query, HttpMethod.GET, getUserFullNameCallback);
		
	}//End getUserFullName


	/// <summary>
	/// Stores the name, appends it to friendName to finish the player's row, and sets gotFriends.
	/// </summary>
	public void getUserFullNameCallback(FBResult result)
	{

		if(result.Error == null)
		{
			Debug.Log("Name Callback!!");
			Debug.Log(result.Text);
			
			var dict = Json.Deserialize(result.Text) as Dictionary<string, object>;
			myUserName = (string)dict["name"];

			Debug.Log("my username:"+myUserName);
			
			friendName.Add(myUserName);
			gotFriends = true;
			
		}
		else
		{
			Debug.Log ("getUserFullNameCallback: Error obtaining friend names!!!!");
		}//End if

	}//End getUserFullNameCallback




	/// <summary>
	/// Asks for a large picture sized 150 by 150 for the given user. The reply goes to
	/// getUserProfilePictureCallback.
	/// </summary>
	public void getUserProfilePicture(string userID)
	{
		profilePicGrabSuccess = false;
		Dictionary<string, string> imageAttributes = new Dictionary<string, string>();
		imageAttributes.Add("type", "large");
		imageAttributes.Add("height", "150");
		imageAttributes.Add("width", "150");
		
		string query = "/" + userID + "/picture";
		
		FB.API(query, HttpMethod.GET, getUserProfilePictureCallback, imageAttributes);
		
	}//End getUserProfilePicture


	/// <summary>
	/// Same request for the player's own picture at 100 by 100; the callback stores the result in
	/// myProfilePic.
	/// </summary>
	public void getMyProfilePic()
	{
		Dictionary<string, string> imageAttributes = new Dictionary<string, string>();
		imageAttributes.Add("type", "large");
		imageAttributes.Add("height", "100");
		imageAttributes.Add("width", "100");

		string query = "/me/picture";

		FB.API(query, HttpMethod.GET, getMyProfilePictureCallback, imageAttributes);

	}//End getMyProfilePic

	void getMyProfilePictureCallback(FBResult result)
	{
		Debug.Log("Picture attempt_local");
		Debug.Log(result.Text);
		profilePicture = result.Texture;
		
		if(profilePicture != null)
		{
			Debug.Log("Image Height" + profilePicture.height);
			Debug.Log("Image Width" + profilePicture.width);
		}
		
		profilePicGrabSuccess = true;

		myProfilePic = profilePicture;

	}//End getMyProfilePictureCallback

	/// <summary>
	/// The texture is appended even when it is null, so later pictures keep their row index.
	/// Setting rowPicObtained lets Update send the next request. With five IDs, the fifth callback
	/// makes both counts 5 and sets gotPics.
	/// </summary>
	void getUserProfilePictureCallback(FBResult result)
	{
		Debug.Log("Picture attempt_local");
		Debug.Log(result.Text);
		profilePicture = result.Texture;
		
		if(profilePicture != null)
		{
			Debug.Log("Image Height" + profilePicture.height);
			Debug.Log("Image Width" + profilePicture.width);
		}
		
		profilePicGrabSuccess = true;

		FBFriendsProfilePictures.Add(profilePicture);
		rowPicObtained = true;
		displayRow_pic = true;
		pictureReady.Add(true);
		Debug.Log ("Row pic Obtained!!!");

		if(FBFriendsProfilePictures.Count == friendUserID.Count)
		{
			gotFriendPics = true;
			gotPics = true;
		}//End if

	}//End getUserProfilePictureCallback


	private void getFBScore(string userID)
	{
		string query = "/" + userID + "/scores";

		FB.API(query, HttpMethod.GET, getFBScoreCallback);
	}//End getFBScore

	/// <summary>
	/// Uses only the first entry of this user's "data" scores. Each reply, failed or not, adds
	/// exactly one score, and gotScores is set once the score count reaches the ID count.
	/// </summary>
	private void getFBScoreCallback(FBResult result)
	{
		if(result.Error == null)
		{
			Debug.Log(result.Text);

			var scoreDict = Json.Deserialize(result.Text) as Dictionary<string, object>;

			List<object> scoreList = scoreDict["data"] as List<object>;

			Dictionary<string, object> entry;

			try
			{
				// An empty score list makes index 0 throw ArgumentOutOfRangeException. That case
				// records 0 and returns.
				entry = scoreList[0] as Dictionary<string, object>;
			}
			catch(System.ArgumentOutOfRangeException)
			{
				FBScores.Add(0);
				rowScoreObtained = true;
				displayRow_score = true;
				if(FBScores.Count == friendUserID.Count)
				{
					gotScores = true;
				}
				return;
			}
		
			object score = entry["score"];
		
			Debug.Log("My facebook score is: " + score);
		
			FBScores.Add(score);
			rowScoreObtained = true;
			if(FBScores.Count == friendUserID.Count)
			{
				gotScores = true;
			}
			
		}//End if
		else
		{
			Debug.Log("Unable to obtain score");
			// A failed request counts as no score, so the next one is still asked for.
			FBScores.Add(0);
			rowScoreObtained = true;
			if(FBScores.Count == friendUserID.Count)
			{
				gotScores = true;
			}
		}//End if
	}//End getFBScoreCallback

	/// <summary>
	/// Until displayLeaderBoard is set, only loadingText shows. After that, the header and column
	/// titles are drawn, then a scroll view with four vertical columns. Each column loops over
	/// friendUserID with 200-pixel boxes, so rows line up across columns.
	/// </summary>
	void OnGUI ()
	{
		if(displayLeaderBoard)
		{
			loadingText.enabled = false;

			//Header Table
			GUILayout.BeginHorizontal ();

			GUILayout.BeginVertical();
			GUILayout.Box ("Leaderboard", rankStyle, GUILayout.Width (1100), GUILayout.Height (200));
			GUILayout.EndVertical();

			GUILayout.BeginVertical();
			GUILayout.Box ("", imageSettings, GUILayout.Width (10), GUILayout.Height (200));
			GUILayout.EndVertical();

			GUILayout.BeginVertical();
			GUILayout.Box ("", guiStyle, GUILayout.Width (10), GUILayout.Height (200));
			GUILayout.EndVertical();

			GUILayout.BeginVertical();
			GUILayout.Box ("", scoreStyle, GUILayout.Width (10), GUILayout.Height (200));
			GUILayout.EndVertical();
			GUILayout.EndHorizontal ();


			//Player Info Table
			GUILayout.BeginHorizontal ();
			GUILayout.BeginVertical ();
			GUILayout.Box ("Rank", rankStyle, GUILayout.Width (200), GUILayout.Height(100));
			GUILayout.EndVertical ();
			
			try
			{
				// The photo title box appears only after the first picture arrives. Before that,
				// pictureReady[0] throws, the exception is caught, and the title row lacks that
				// cell.
				if((bool)pictureReady[0] == true)
				{
					GUILayout.BeginVertical ();
					GUILayout.Box ("", imageSettings, GUILayout.Width (200), GUILayout.Height (100));
					GUILayout.EndVertical ();
				}
			}
			catch(System.ArgumentOutOfRangeException)
			{

			}

			GUILayout.BeginVertical ();
			GUILayout.Box ("Name", guiStyle, GUILayout.Width (600), GUILayout.Height (100));
			GUILayout.EndVertical ();

			GUILayout.BeginVertical ();
			GUILayout.Box ("Score", scoreStyle, GUILayout.Width (200), GUILayout.Height(100));
			GUILayout.EndVertical ();

			GUILayout.EndHorizontal ();
			
			
			//Leader Board Table
			scrollPosition = GUILayout.BeginScrollView (scrollPosition,GUILayout.Width (Screen.width), GUILayout.Height (Screen.height-300));


			GUILayout.BeginHorizontal ();
			
			GUILayout.BeginVertical ();
			populatePlayerRank();
			GUILayout.EndVertical ();
			
			GUILayout.BeginVertical ();
			populatePlayerPhotos();
			GUILayout.EndVertical ();
			
			GUILayout.BeginVertical ();
			populatePlayerName();
			GUILayout.EndVertical ();
			
			GUILayout.BeginVertical ();
			populatePlayerScores();
			GUILayout.EndVertical ();

			GUILayout.EndHorizontal ();
			
			GUILayout.EndScrollView();
		}
		else
		{
			loadingText.enabled = true;
		}//End if/else
		
	}//End OnGUI









	/// <summary>
	/// Rank is list position plus one, so it follows the current order of friendUserID. Row order
	/// is not changed anywhere along the Update path.
	/// </summary>
	private void populatePlayerRank()//If current row == current friend id, change style
	{
		for(int i=0;i<friendUserID.Count;i++)
		{
			if((string)friendUserID[i] == FB.UserId)
			{
				GUILayout.Box ((i+1).ToString (), myStatsRankStyle, GUILayout.Width (200), GUILayout.Height (200));
			}
			else
			{
				GUILayout.Box ((i+1).ToString (), rankStyle, GUILayout.Width (200), GUILayout.Height (200));
			}//End if/else
		}//End For
		
		
	}//End populatePlayerRank
	
	/// <summary>
	/// A row whose picture has not arrived throws on pictureReady[i]. The catch draws an empty 200
	/// by 200 box, so the photo column keeps the same row height as the others.
	/// </summary>
	private void populatePlayerPhotos()
	{
		for(int i=0;i<friendUserID.Count;i++)
		{
			try
			{
				if((bool)pictureReady[i] == true)
				{
					GUILayout.Box ((Texture2D)FBFriendsProfilePictures[i], imageSettings, GUILayout.Width (200), GUILayout.Height (200));

				}//End if
			}
			catch(System.ArgumentOutOfRangeException)
			{
				GUILayout.Box ("", GUILayout.Width (200), GUILayout.Height (200));
			}
		}//End for
	}//End populatePlayerPhotos
	
	/// <summary>
	/// Reads friendName by the same index as friendUserID, so both lists must have the same order
	/// and length.
	/// </summary>
	private void populatePlayerName()
	{
		for(int i=0;i<friendUserID.Count;i++)
		{
			if((string)friendUserID[i] == FB.UserId)
			{
				GUILayout.Box ((string)friendName[i], myStatsGUIStyle, GUILayout.Width (600), GUILayout.Height (200));
			}
			else
			{
				GUILayout.Box ((string)friendName[i], guiStyle, GUILayout.Width (600), GUILayout.Height (200));
			}
		}//End for
		
	}//End populateNames
	
	private void populatePlayerScores()
	{
		for(int i=0;i<friendUserID.Count;i++)
		{
			if((string)friendUserID[i] == FB.UserId)
			{
				GUILayout.Box (FBScores[i].ToString (), myStatsScoreStyle, GUILayout.Width (200), GUILayout.Height (200));
			}
			else
			{
				GUILayout.Box (FBScores[i].ToString (), scoreStyle, GUILayout.Width (200), GUILayout.Height (200));
			}
		}//End for
		
	}//End populateScores
	
	/// <summary>
	/// Selection sort by descending score. It copies all four lists, clears them, then repeatedly
	/// moves the highest remaining entry back in, keeping the lists aligned. Scores [3, 7, 0] come
	/// back as 7, 3, 0. The comparison is strict and the search starts from 0, so when every
	/// remaining score is 0 the entry at index 0 is taken.
	/// </summary>
	private void sortByScore()
	{
		object[] scoresArray = new object[FBScores.Count];
		object[] thePicsArray = new object[FBFriendsProfilePictures.Count];
		object[] theFriendsArray = new object[friendName.Count];
		object[] friendsUserArray = new object[friendUserID.Count];
		
		// The copies are needed because the originals are cleared before being rebuilt.
		FBScores.CopyTo(scoresArray);
		FBFriendsProfilePictures.CopyTo(thePicsArray);
		friendName.CopyTo(theFriendsArray);
		friendUserID.CopyTo(friendsUserArray);
		
		ArrayList tempScores = new ArrayList(scoresArray);
		ArrayList tempFBPictures = new ArrayList(thePicsArray);
		ArrayList tempFBName = new ArrayList(theFriendsArray);
		ArrayList tempUserID = new ArrayList(friendsUserArray);
		
		
		FBScores.Clear();
		FBFriendsProfilePictures.Clear();
		friendName.Clear();
		friendUserID.Clear();
		
		Debug.Log ("FBScores cleared: + Count: " + FBScores.Count);
		
		int highestScore = 0;
		int highestIndex = 0;
		while(tempScores.Count >0)
		{
			
			for(int i=0;i<tempScores.Count;i++)
			{
				if(int.Parse(tempScores[i].ToString())> highestScore)
				{
					highestScore = int.Parse(tempScores[i].ToString());
					highestIndex = i;
				}
			}//End for
			
			FBScores.Add(tempScores[highestIndex]);
			FBFriendsProfilePictures.Add(tempFBPictures[highestIndex]);
			friendName.Add(tempFBName[highestIndex]);
			friendUserID.Add(tempUserID[highestIndex]);
			Debug.Log ("Score readded");
			tempScores.RemoveAt(highestIndex);
			tempFBPictures.RemoveAt(highestIndex);
			tempFBName.RemoveAt(highestIndex);
			tempUserID.RemoveAt(highestIndex);
			Debug.Log ("Score removed: ScoresArraySize: " + tempScores.Count);
			
			// Resetting both values before each pass makes every search start fresh over what
			// remains.
			highestScore = 0;
			highestIndex = 0;
		}//End while
		
		
	}//End sortByScore
}//End Leaderboards
