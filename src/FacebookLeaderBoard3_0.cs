using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook;
using Facebook.MiniJSON;

public class FacebookLeaderBoard3_0 : FacebookLogin
{
	//My variables..
	private bool gotPics;
	private bool picCommandCalled;
	private bool scoreCommandCalled;
	private bool displayRow_pic;
	private bool displayRow_score;
	/// <summary>
	/// Starts true so that the first picture request can go out once the scores have arrived.
	/// </summary>
	private bool rowPicObtained = true;
	/// <summary>
	/// Starts true in the same way as rowPicObtained, before any score row has been requested.
	/// </summary>
	private bool rowScoreObtained = true;
	private int currentPicIndex;
	private int currentScoreIndex;
	private string currentUserID;
		
	//Old Variables..
	private bool gotFriends;
	private bool displayLeaderBoard;
	private bool gotFriendPics;
	private bool gotScores;
	private bool gotScoresCalled = false;
	private bool friendsFound = false;
	private bool ranOnce;

	public int leaderboardFriendCount = 50;
	public Vector2 scrollPosition;
	private ArrayList FBFriendsProfilePictures = new ArrayList();
	private ArrayList FBScores = new ArrayList();
	private ArrayList friendUserID = new ArrayList();
	private ArrayList userDetailsArrayList = new ArrayList();
	private ArrayList pictureReady = new ArrayList();

	private Dictionary<string, object> myFriends = new Dictionary<string, object>();
	private Dictionary<string, object> friendDict = new Dictionary<string, object>();
	private Dictionary<string, string> friend = new Dictionary<string, string>();

	private GUIStyle imageSettings = new GUIStyle();

	private GUIStyle guiStyle = new GUIStyle();
	private GUIStyle rankStyle = new GUIStyle();
	public Font leaderboardTitleFont;
	private GUIStyle leaderboardTitleStyle = new GUIStyle();
	public Font leaderboardPlayerNameFont;
	private GUIStyle scoreStyle = new GUIStyle();

	private GUIStyle myStatsGUIStyle = new GUIStyle();
	private GUIStyle myStatsRankStyle = new GUIStyle();
	private GUIStyle resetLeaderboardCountdown = new GUIStyle();
	private GUIStyle myStatsScoreStyle = new GUIStyle();

	public Texture2D myProfilePic;
	private string myUserName;
	private Texture2D profilePicture;

	public GUIText loadingText;
	public GUIText backToMainMenu;

	//Scroll Control for the leaderboard..
	Touch touch;
	float scrollSpeed = 0;
	float initialTouchPosition;
	float lastTouchPosition;
	float deltaTouchPositionY;
	float initialTouchTime;
	float lastTouchTime;
	
	//Gui resolutions properties..
	float guiRatio;
	float sWidth;

	Vector3 scale;

	//Timing for leaderboard reset day and time..
	System.DateTime currentDate;
	System.DateTime resetDate;

	System.TimeSpan resetCountdown;


	// Use this for initialization
	void Start () 
	{
		//Check to see if they are logged in if not log them in.
		if(!FB.IsLoggedIn)
		{
			// Logs in only when needed. The score request in Update waits until FB.IsLoggedIn is
			// true.
			FBInit();
		}

		//Calculate when the leaderboard resets..
		setResetDate();

		//Used to display information about the user not the header...
		guiStyle.alignment = TextAnchor.MiddleLeft;
		guiStyle.font = leaderboardPlayerNameFont;
		guiStyle.normal.textColor = Color.white;
		guiStyle.margin.top = 10;
		guiStyle.fontSize = 65;
		guiStyle.clipping = TextClipping.Clip;

		myStatsGUIStyle.alignment = TextAnchor.MiddleLeft;
		myStatsGUIStyle.font = leaderboardPlayerNameFont;
		myStatsGUIStyle.normal.textColor = Color.yellow;
		myStatsGUIStyle.margin.top = 10;
		myStatsGUIStyle.fontSize = 65;
		myStatsGUIStyle.clipping = TextClipping.Clip;

		scoreStyle.alignment = TextAnchor.MiddleRight;
		scoreStyle.font = leaderboardPlayerNameFont;
		scoreStyle.normal.textColor = Color.white;
		scoreStyle.margin.top = 10;
		scoreStyle.fontSize = 65;
		scoreStyle.clipping = TextClipping.Clip;

		myStatsScoreStyle.alignment = TextAnchor.MiddleRight;
		myStatsScoreStyle.font = leaderboardPlayerNameFont;
		myStatsScoreStyle.normal.textColor = Color.yellow;
		myStatsScoreStyle.margin.top = 10;
		myStatsScoreStyle.fontSize = 65;
		myStatsScoreStyle.clipping = TextClipping.Clip;

		rankStyle.alignment = TextAnchor.MiddleLeft;
		rankStyle.font = leaderboardPlayerNameFont;
		rankStyle.normal.textColor = Color.white;
		rankStyle.margin.top = 10;
		rankStyle.fontSize = 65;

		leaderboardTitleStyle.alignment = TextAnchor.UpperLeft;
		leaderboardTitleStyle.font = leaderboardTitleFont;
		leaderboardTitleStyle.normal.textColor = Color.blue;
		leaderboardTitleStyle.margin.top = 10;
		leaderboardTitleStyle.fontSize = 145;

		myStatsRankStyle.alignment = TextAnchor.MiddleLeft;
		myStatsRankStyle.font = leaderboardPlayerNameFont;
		myStatsRankStyle.normal.textColor = Color.yellow;
		myStatsRankStyle.margin.top = 10;
		myStatsRankStyle.fontSize = 75;

		resetLeaderboardCountdown.alignment = TextAnchor.MiddleLeft;
		resetLeaderboardCountdown.font = leaderboardPlayerNameFont;
		resetLeaderboardCountdown.normal.textColor = Color.green;
		resetLeaderboardCountdown.margin.top = 10;
		resetLeaderboardCountdown.fontSize = 50;

		//For the images..
		imageSettings.margin.top = 10;
		imageSettings.margin.right = 1;
		imageSettings.alignment = TextAnchor.MiddleCenter;
		imageSettings.fixedWidth = 200;

	}

	// Update is called once per frame
	void Update () 
	{
		//Use My touch controls for the scroll bar..
		//Check if the user has any number of touches on the screen...
		if(Input.touchCount > 0)
		{
			for(int i = 0; i < Input.touches.Length; i++)
			{
				if(Input.touches[i].phase == TouchPhase.Moved || Input.touches[i].phase == TouchPhase.Ended || Input.touches[i].phase == TouchPhase.Began || Input.touches[i].phase == TouchPhase.Stationary)
				{
					if(Input.touches[i].phase == TouchPhase.Began)
					{
						//Save this first position...
						initialTouchPosition = Input.touches[i].position.y;
						initialTouchTime = Time.time;	
					}

					if(Input.touches[i].phase == TouchPhase.Ended)
					{
						//Save this last position..
						lastTouchPosition = Input.touches[i].position.y;
						deltaTouchPositionY = lastTouchPosition - initialTouchPosition;
						lastTouchTime = Time.time;

						// Fling speed is in screen pixels per second. A 300-pixel swipe over 0.5 s
						// gives 600.
						scrollSpeed = deltaTouchPositionY/(lastTouchTime - initialTouchTime);
					}
				

					if(Input.touches[i].phase == TouchPhase.Moved)
					{
						//What to do when we move our finger across the screen..
						//With Our GUI ScrollBar..
						scrollPosition.y += Input.touches[i].deltaPosition.y;
					}

					if(Input.touches[i].phase == TouchPhase.Stationary)
					{
						//When we tap the screen before we let go the scroll speed should be 0 so that we don't fling the list upwards..
						scrollSpeed = 0;
					}
				}
			}

		}
		else if(!IsInvoking("touchScrollDecelerate"))
		{
			InvokeRepeating("touchScrollDecelerate",0,0.1f);
		}

		// Holding the mouse button, or touching on devices, over the back text loads the main
		// menu.
		if(Input.GetMouseButton(0))
		{
			//Check if the backtoMainMenu Text was clicked..
			if(backToMainMenu.HitTest(Input.mousePosition))
			{
				Application.LoadLevel("MainMenu");
			}
		}


		//For pc controls..
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("MainMenu");
		}

		if(FB.IsLoggedIn)
		{
			//Get inital data with ranks..
			if(gotScores == false && gotScoresCalled == false)
			{
				gotScoresCalled = true;
				getScores();
			}

			// Pictures are requested one at a time. rowPicObtained is cleared here and set again
			// only in getUserProfilePictureCallback, so the next request waits for the previous
			// reply. The while with an unconditional break runs at most once per frame. Each reply
			// is appended in request order, which keeps FBFriendsProfilePictures[i] matched to
			// friendUserID[i].
			if(gotScores == true && rowPicObtained == true)
			{
				while(currentPicIndex < friendUserID.Count)
				{	
					getUserProfilePicture((string)friendUserID[currentPicIndex]);
					picCommandCalled = true;
					rowPicObtained = false;
					currentPicIndex++;
					break;
				}
			}
			
			// The board is shown as soon as the scores are in. Pictures fill in afterwards, row by
			// row.
			if(gotScores == true)
			{
				displayLeaderBoard = true;
			}
		}
	}

	/// <summary>
	/// Runs repeatedly every 0.1 s. Each call moves scrollSpeed 4.5 closer to zero, then cancels
	/// its own repeat once the sign would flip. A speed of exactly 0 goes through the else branch,
	/// is put back to 0, and cancels the repeat.
	/// </summary>
	public void touchScrollDecelerate()
	{
		//In order to slow down the list's scroll speed..
		if(scrollSpeed > 0)
		{
			scrollSpeed -= 4.5f;
			if(scrollSpeed < 0)
			{
				scrollSpeed = 0;
				CancelInvoke("touchScrollDecelerate");
			}
		}
		else
		{
			scrollSpeed += 4.5f;
			if(scrollSpeed > 0)
			{
				scrollSpeed = 0;
				CancelInvoke("touchScrollDecelerate");
			}
		}

		// Speed is scaled down before it moves the list. At 600, one tick moves 0.6 units.
		// Reaching zero takes about 134 ticks, or about 13 s.
		scrollPosition.y += scrollSpeed * 0.001f;
	}

	public void getScores()
	{
		//Request the scores of the app from Facebook...
		//Data will be returned in JSON Format...
		FB.API(FB.AppId + "/scores", HttpMethod.GET, getScoresCallback);
	}

	/// <summary>
	/// Parses the "data" array of the scores reply. Each entry may carry a "user" object with "id"
	/// and "name" and a "score" value. Rows keep the order of the reply, and that order becomes the
	/// displayed rank.
	/// </summary>
	public void getScoresCallback(FBResult result)
	{
		if(result.Error == null)
		{
			Debug.Log(result.Text);

			friend = new Dictionary<string,string>();

			myFriends = Json.Deserialize(result.Text) as Dictionary<string, object>;
			if(myFriends.ContainsKey("data"))
			{
				Debug.Log("Contains the key!!!!");
			}
			Dictionary<string, object> friendsListDict = new Dictionary<string, object>();
			List<object> friendList = new List<object>();
			friendList = (List<object>)myFriends["data"];

			Debug.Log("friendsListCount" + friendList.Count);
			if(friendList.Count > 0)
			{
				for(int i = 0; i < friendList.Count; i++)
				{
					Dictionary<string, object> scorefields = (Dictionary<string, object>)friendList[i];

					//We just want the information pertaining to score id and name...
					if(scorefields.ContainsKey("user"))
					{
						Debug.Log("Contains the userKey!!!");
						object user1;
						//Parse the user Key to get the "id" and "name" Fields...
						scorefields.TryGetValue("user", out user1);

						//Find the id field..
						if((user1 as Dictionary<string, object>).ContainsKey("id"))
						{
							Debug.Log("UserID 1: " + (user1 as Dictionary<string, object>)["id"]);
							friendUserID.Add((user1 as Dictionary<string, object>)["id"]);
						}
						//Find the name field..
						if((user1 as Dictionary<string, object>).ContainsKey("name"))
						{
							Debug.Log("Username 1: " + (user1 as Dictionary<string, object>)["name"]);
							friendName.Add((user1 as Dictionary<string, object>)["name"]);
						}
					}

					if(scorefields.ContainsKey("score"))
					{
						Debug.Log("Contains the scoreKey!!!");
						Debug.Log("User 1 Score: " + scorefields["score"]);
						FBScores.Add(scorefields["score"]);
					}
				
					// The count is checked after the entry is added, so at most
					// leaderboardFriendCount ids are kept. With the default of 50, the 50th id
					// ends the loop.
					if(friendUserID.Count >= leaderboardFriendCount)
					{
						//Break out from your loop...
						break;
					}
				}
			}
			// This is set on both the success and the error path, so Update stops waiting and the
			// board is shown, possibly with no rows.
			gotScores = true;
		}
		else
		{
			Debug.Log(result.Error);
			// Without this, Update would keep displayLeaderBoard false and the loading text would
			// stay on screen.
			gotScores = true;
		}
	}
	
	//Not using this, but desired working fine..
	#region Old getFBFriends
	//Get the user's friends profile picture and name in a Dictionary Format
	public void getFBFriends()
	{
		friendsFound = false;
		string query = "/me?fields=friends.fields(name,id)";

		FB.API(query, HttpMethod.GET, getFBFriendsCallBack);
	}

	private void getFBFriendsCallBack(FBResult result)
	{
		if(result.Error == null)
		{
			friend = new Dictionary<string,string>();

			myFriends = Json.Deserialize(result.Text) as Dictionary<string, object>;
			if(myFriends.ContainsKey("data"))
			{
				Debug.Log("Contains the key!!!!");
			}
			object friends;
			myFriends.TryGetValue("friends", out friends);
			Debug.Log("frindsH: " + friends);
			List<object> friendList = new List<object>();
			if(friends != null)
				friendList = (List<object>)((Dictionary<string, object>)friends)["data"];
			Debug.Log("friendsListCount" + friendList.Count);
			for(int i = 0; i < friendList.Count; i++)
			{
				if(friendList.Count > 0)
				{
					friendDict = (Dictionary<string, object>)friendList[i];
					friendUserID.Add((string)friendDict["id"]);
					friendName.Add((string)friendDict["name"]);
					
					Debug.Log(result.Text);

					Debug.Log("friend Count: " + friend.Count);
					Debug.Log(friend.ToString());
				}
			}

			//Add my own id and get my name..
			friendUserID.Add(FB.UserId);
			getUserFullName(FB.UserId);

			if(friendUserID.Count > 0)
			{
				for(int i = 0; i < friendUserID.Count; i++)
				{
					string id = (string)friendUserID[i];
					Debug.Log(id);
				}
				Debug.Log("It works!!");
			}
		}
		else
		{
			Debug.Log(result.Error);
		}

	}
	#endregion

	//Instead of using the callback to get the information. I can use the API to get the information I want.
	//i.e. name like your name. . .
	public void getUserFullName(string userID)
	{
		string query = "/me?fields=name";

		FB.API(query, HttpMethod.GET, getUserFullNameCallback);
	}
	
	public void getUserFullNameCallback(FBResult result)
	{
		if(result.Error == null)
		{
			Debug.Log("Name Callback!!");
			Debug.Log(result.Text);
			Dictionary<string, object> data = Json.Deserialize(result.Text) as Dictionary<string, object>;
			myUserName = (string)data["name"];

			Debug.Log("my username:" + myUserName);

			friendName.Add(myUserName);

			gotFriends = true;
		}
		else
		{
			Debug.Log("getUserFullNameCallback: Error obtaining friend names!!!!");
		}
	}

	/// <summary>
	/// Requests a 150 x 150 picture. The reply comes back in getUserProfilePictureCallback as
	/// result.Texture.
	/// </summary>
	public void getUserProfilePicture(string userID)
	{
		profilePicGrabSuccess = false;

		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("type", "large");
		parameters.Add("height", "150");
		parameters.Add("width", "150");

		string query = "/" + userID + "/picture";

		FB.API(query, HttpMethod.GET, getUserProfilePictureCallback, parameters);
	}

	/// <summary>
	/// Fetches the current player's own 100 x 100 picture into myProfilePic.
	/// </summary>
	public void getMyProfilePic()
	{
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("type", "large");
		parameters.Add("height", "100");
		parameters.Add("width", "100");
		
		string query = "/me/picture";
		
		FB.API(query, HttpMethod.GET, getMyProfilePictureCallback, parameters);
	}
	
	private void getMyProfilePictureCallback(FBResult result)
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
	}


	/// <summary>
	/// Each reply adds one entry to both FBFriendsProfilePictures and pictureReady, so both lists
	/// stay the same length as the number of replies.
	/// </summary>
	private void getUserProfilePictureCallback(FBResult result)
	{
		//This will need to be invoked on all the friend's user profiles...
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
		Debug.Log("Row pic Obtained!!!");

		//Added a control statement to determine if we have obtained all the profile pictures...
		if(FBFriendsProfilePictures.Count == friendUserID.Count)
		{
			gotFriendPics = true;
			gotPics = true;
		}
	}

	/// <summary>
	/// userID must be a Facebook user id, because it forms the path of the scores request.
	/// </summary>
	private void getFBScore(string userID)
	{
		//Make sure the user ID is the facebook ID...
		string query = "/" + userID + "/scores";
		
		FB.API(query, HttpMethod.GET, getFBScoreCallback);
	}

	//This callback will complete the request of getting the score and put it into an ArrayList for use...
	private void getFBScoreCallback(FBResult result)
	{
		if(result.Error == null)
		{		
			Debug.Log(result.Text);
			Dictionary<string, object> scoreData;
			
			Dictionary<string, object> data = Json.Deserialize(result.Text) as Dictionary<string, object>;
			List<object> scores = data["data"] as List<object>;

			// An empty scores array throws out of range on index 0. That player is then given a
			// score of 0, so the score list stays aligned with the ids.
			try
			{
				scoreData = scores[0] as Dictionary<string,object>;
			}
			catch(System.ArgumentOutOfRangeException)
			{
				//When there are no scores, just assign the user a 0 for the score...
				FBScores.Add(0);
				rowScoreObtained = true;
				displayRow_score = true;
				
				if(FBScores.Count == friendUserID.Count)
				{
					gotScores = true;
				}
				return;
			}
			
			object myScore = scoreData["score"];
			Debug.Log("My facebook score is: " + myScore);

			FBScores.Add(myScore);
			rowScoreObtained = true;
			
			if(FBScores.Count == friendUserID.Count)
			{
				gotScores = true;
			}
		}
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
		}
	}

	/// <summary>
	/// The layout is written in 1920x1080 reference units and scaled to the real screen. On
	/// 1280x720 both factors are 0.667, so a 200-unit row draws 133 pixels tall. The matrix is
	/// saved first and restored at the end so other GUI drawn after this is not scaled.
	/// </summary>
	void OnGUI()
	{
		//We can calculate the scale of the GUI..
		scale.x = (float)Screen.width / 1920.0f;
		scale.y = (float)Screen.height / 1080.0f;
		scale.z = 1;

		//Before the starting of the GUI, Store the old matrix..
		Matrix4x4 oldMatrix = GUI.matrix;

		//Apply the scale to the GUI.matrix..
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

		if(displayLeaderBoard == true)
		{		 
			loadingText.enabled = false;

			//Draw our leaderboard...
			GUILayout.BeginHorizontal();

			GUILayout.BeginVertical();
			GUILayout.Box("Leaderboard", leaderboardTitleStyle, GUILayout.Width(235), GUILayout.Height(36.75f));
			GUILayout.EndVertical();

			GUILayout.BeginVertical();
			GUILayout.Box("", imageSettings, GUILayout.Width(10), GUILayout.Height(200));
			GUILayout.EndVertical();

			GUILayout.BeginVertical();
			GUILayout.Box("", guiStyle, GUILayout.Width(10), GUILayout.Height(200));
			GUILayout.EndVertical();

			GUILayout.BeginVertical();
			GUILayout.Box("", scoreStyle, GUILayout.Width(10), GUILayout.Height(200));
			GUILayout.EndVertical();

			GUILayout.EndHorizontal();

			//Placed in the center
			GUILayout.BeginHorizontal();

			GUILayout.BeginVertical();
			GUILayout.Box(("Resetting in: " + resetCountdown.Days.ToString()) +  (" days " + resetCountdown.Hours.ToString()) + 
			              (" Hours " + resetCountdown.Minutes.ToString()) +  (" minutes "), resetLeaderboardCountdown
			              , GUILayout.Width(1920), GUILayout.Height(36.75f));
			GUILayout.EndVertical();

			GUILayout.EndHorizontal();

			GUILayout.BeginHorizontal();

			GUILayout.BeginVertical();
			GUILayout.Box("Rank", rankStyle, GUILayout.Width(200), GUILayout.Height(100));
			GUILayout.EndVertical();

			// An ArrayList indexer throws ArgumentOutOfRangeException on an empty list. The
			// picture header column therefore appears only after the first picture has arrived.
			try
			{
				if((bool)pictureReady[0])
				{
					GUILayout.BeginVertical();
					GUILayout.Box("", imageSettings, GUILayout.Width(300), GUILayout.Height(100));
					GUILayout.EndVertical();
				}
			}
			catch(System.ArgumentOutOfRangeException)
			{
				//Picture was empty, no need to add anything..
			}

			GUILayout.BeginVertical();
			GUILayout.Box("Name", guiStyle, GUILayout.Width(1000), GUILayout.Height(100));
			GUILayout.EndVertical();

			GUILayout.BeginVertical();
			GUILayout.Box("Score", scoreStyle, GUILayout.Width(370), GUILayout.Height(100));
			GUILayout.EndVertical();

			GUILayout.EndHorizontal();

			// The rows scroll inside a 1920 x 780 area below the headers. scrollPosition is shared
			// with the touch code in Update and touchScrollDecelerate.
			scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(1920), GUILayout.Height(780));

			// The four columns are drawn side by side. Each one emits exactly one 200-unit-tall
			// box per id, so the rows line up across columns.
			GUILayout.BeginHorizontal();

			GUILayout.BeginVertical();
			populatePlayerRank();
			GUILayout.EndVertical();

			GUILayout.BeginVertical();
			populatePlayerPhotos();
			GUILayout.EndVertical();

			GUILayout.BeginVertical();
			populatePlayerName();
			GUILayout.EndVertical();

			GUILayout.BeginVertical();
			populatePlayerScores();
			GUILayout.EndVertical();

			GUILayout.EndHorizontal();

			GUILayout.EndScrollView();
		}
		else
		{
			loadingText.enabled = true;
		}

		//Finally put the matrix back to it's original state
		GUI.matrix = oldMatrix;
	}

	private void populatePlayerRank()
	{
		// Rank is the position in friendUserID plus one, so it reflects whatever order the lists
		// are in.
		for(int i = 0; i < friendUserID.Count; i++)
		{
			//User is the same so color them differently from the rest of the users...
			if((string)friendUserID[i] == FB.UserId)
			{
				GUILayout.Box((i+1).ToString(), myStatsRankStyle, GUILayout.Width(200), GUILayout.Height(200));
			}
			else
			{
				GUILayout.Box((i+1).ToString(), rankStyle, GUILayout.Width(200), GUILayout.Height(200));
			}
		}
	}

	private void populatePlayerPhotos()
	{
		for(int i = 0; i < friendUserID.Count; i++)
		{
			//Check to see if the pic is obtained and then use it...
			try
			{
				// Rows whose picture has not arrived yet throw out of range here. The catch draws
				// a blank box of the same size so the photo column keeps its height.
				if((bool) pictureReady[i])
				{
					GUILayout.Box((Texture2D)FBFriendsProfilePictures[i], imageSettings, GUILayout.Width(300), GUILayout.Height(200));
				}
			}
			catch(System.ArgumentOutOfRangeException)
			{
				//Picture is empty, just put in an empty box to fill the area so that columns will be the same height..
				GUILayout.Box("", GUILayout.Width(300), GUILayout.Height(200));
			}
		}
	}

	private void populatePlayerName()
	{
		for(int i = 0; i < friendUserID.Count; i++)
		{
			if((string)friendUserID[i] == FB.UserId)
			{
				GUILayout.Box((string)friendName[i], myStatsGUIStyle, GUILayout.Width(1000), GUILayout.Height(200));
			}
			else
			{
				GUILayout.Box((string)friendName[i], guiStyle, GUILayout.Width(1000), GUILayout.Height(200));
			}
		}
	}

	private void populatePlayerScores()
	{
		for(int i = 0; i < friendUserID.Count; i++)
		{
			//Check to see if the user id is the same, then color them differently from the rest of the users...
			if((string)friendUserID[i] == FB.UserId)
			{
				GUILayout.Box(FBScores[i].ToString(), myStatsScoreStyle, GUILayout.Width(370), GUILayout.Height(200));
			}
			else
			{
				GUILayout.Box(FBScores[i].ToString(), scoreStyle, GUILayout.Width(370), GUILayout.Height(200));
			}
		}
	}

	//A simple selecion sort to order based on the player's scores..
	private void sortByScore()
	{
		// The lists are copied before they are cleared, because clearing first would lose the data
		// being sorted.
		object[] savedScores = new object[FBScores.Count];
		object[] savedPictures = new object[FBFriendsProfilePictures.Count];
		object[] savedNames = new object[friendName.Count];
		object[] savedUserID = new object[friendUserID.Count];

		//Clone the current array so that we don't manipulate the core array...
		FBScores.CopyTo(savedScores);
		FBFriendsProfilePictures.CopyTo(savedPictures);
		friendName.CopyTo(savedNames);
		friendUserID.CopyTo(savedUserID);

		//Make a new array from those copies and work from there...
		//To overcome the problem of the score not correlating with the users photo...
		ArrayList scoresCopy = new ArrayList(savedScores);
		ArrayList pictureCopy = new ArrayList(savedPictures);
		ArrayList nameCopy = new ArrayList(savedNames);
		ArrayList userIDCopy = new ArrayList(savedUserID);

		//Reset the core arrays before we continue...
		FBScores.Clear();
		FBFriendsProfilePictures.Clear();
		friendName.Clear();
		friendUserID.Clear();
		Debug.Log("FBScores cleared: + Count: " + FBScores.Count);

		int highestScore = 0;
		int index = 0;

		//Loop until we find the highest score..
		while(scoresCopy.Count > 0)
		{
			//Loop through the scores array to find the highest one using array indexOf to decrease the upper bounds of the copy array.
			//Compare them..
			for(int i = 0; i < scoresCopy.Count; i++)
			{
				// Scores are compared through int.Parse of their text, so every score must be a
				// whole number. highestScore starts at 0, so a strict greater-than keeps the first
				// of equal scores. When none of the remaining scores is above 0, index 0 is taken
				// and their order is kept.
				if(int.Parse(scoresCopy[i].ToString()) > highestScore)
				{
					highestScore = int.Parse(scoresCopy[i].ToString());
					index = i;
				}
			}

			//From this point in the loop, Add the index of the high score and remove it from the array
			FBScores.Add(scoresCopy[index]);
			FBFriendsProfilePictures.Add(pictureCopy[index]);
			friendName.Add(nameCopy[index]);
			friendUserID.Add(userIDCopy[index]);
			Debug.Log("Score readded");

			// Removing at the same index from all four copies keeps them parallel for the next
			// pass.
			scoresCopy.RemoveAt(index);
			pictureCopy.RemoveAt(index);
			nameCopy.RemoveAt(index);
			userIDCopy.RemoveAt(index);

			Debug.Log("Score removed: ScoresArraySize: " + scoresCopy.Count);
			highestScore = 0;
			index = 0;
		}
	}

	/// <summary>
	/// Calculates the date and time at which the leaderboard resets and starts the countdown to it..
	/// </summary>
	private void setResetDate()
	{
		resetCountdown = new System.TimeSpan(0,0,0,0);

		currentDate = System.DateTime.UtcNow;
		Debug.Log("Current Date: " + currentDate.ToString());
		Debug.Log("Current Day: " + currentDate.DayOfWeek);

		resetDate = new System.DateTime(0,System.DateTimeKind.Utc);

		resetDate = System.DateTime.UtcNow;

		// The day offsets count the whole days left before Saturday. Saturday adds none and Sunday
		// adds six, so the hour, minute and second steps below carry the date over midnight into
		// Sunday.
		if(currentDate.DayOfWeek == System.DayOfWeek.Monday)
		{
			if(currentDate.Second == 0 && currentDate.Minute == 0)
			{
				resetDate = resetDate.AddDays(5);
			}
			else
			{
				resetDate = resetDate.AddDays(5);
			}
		}
		else if(currentDate.DayOfWeek == System.DayOfWeek.Tuesday)
		{
			if(currentDate.Second == 0 && currentDate.Minute == 0)
			{
				resetDate = resetDate.AddDays(4);
			}
			else
			{
				resetDate = resetDate.AddDays(4);
			}
		}
		else if(currentDate.DayOfWeek == System.DayOfWeek.Wednesday)
		{
			if(currentDate.Second == 0 && currentDate.Minute == 0)
			{
				resetDate = resetDate.AddDays(3);
			}
			else
			{
				resetDate = resetDate.AddDays(3);
			}
		}
		else if(currentDate.DayOfWeek == System.DayOfWeek.Thursday)
		{
			if(currentDate.Second == 0 && currentDate.Minute == 0)
			{
				resetDate = resetDate.AddDays(2);
			}
			else
			{
				resetDate = resetDate.AddDays(2);
			}
		}
		else if(currentDate.DayOfWeek == System.DayOfWeek.Friday)
		{
			if(currentDate.Second == 0 && currentDate.Minute == 0)
			{
				resetDate = resetDate.AddDays(1);
			}
			else
			{
				resetDate = resetDate.AddDays(1);
			}
		}
		else if(currentDate.DayOfWeek == System.DayOfWeek.Saturday)
		{
			if(currentDate.Second == 0 && currentDate.Minute == 0)
			{
				resetDate = resetDate.AddDays(0);
			}
			else
			{
				resetDate = resetDate.AddDays(0);
			}
		}
		else if(currentDate.DayOfWeek == System.DayOfWeek.Sunday)
		{
			if(currentDate.Second == 0 && currentDate.Minute == 0)
			{
				resetDate = resetDate.AddDays(6);
			}
			else
			{
				resetDate = resetDate.AddDays(6);
			}
		}

		//Setting the current hour and day..

		if(currentDate.Minute == 0)
		{
			// Together with the minute and second steps, this adds the rest of the current day,
			// rounded up to the next midnight.
			resetDate = resetDate.AddHours(24 - (currentDate.Hour + 1));
		}
		else
		{
			resetDate = resetDate.AddHours(24 - (currentDate.Hour + 1));
		}

		//Setting the current minute..

		if(currentDate.Second == 0)
		{
			resetDate = resetDate.AddMinutes(60 - (currentDate.Minute + 1));
		}
		else
		{
			resetDate = resetDate.AddMinutes(60 - (currentDate.Minute + 1));
		}

		//Set the seconds..
		resetDate = resetDate.AddSeconds(60 - currentDate.Second);

		Debug.Log("Reset Date:" + resetDate.ToString());

		// The countdown is refreshed once a second from the start. OnGUI shows only days, hours
		// and minutes of it.
		InvokeRepeating("leaderboardResetCountDown",0,1);
	}

	/// <summary>
	/// Shows how long the leaderboard has till it resets..
	/// </summary>
	private void leaderboardResetCountDown()
	{
		// The time is read again on each call, so the remaining span shrinks in real time against
		// the fixed resetDate.
		currentDate = System.DateTime.UtcNow;
		
		resetCountdown = resetDate.Subtract(currentDate);
		Debug.Log("Resetting in: " + resetCountdown.Days + " days " + resetCountdown.Hours + " Hours " 
		          + resetCountdown.Minutes + " minutes " + resetCountdown.Seconds + " seconds");
	}
}
