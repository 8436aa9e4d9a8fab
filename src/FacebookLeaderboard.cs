/*
 * Builds a scrollable leaderboard of the logged-in player and their friends, using their names,
 * profile pictures and scores. Update drives the steps in order: it asks once for the friend list,
 * waits for the player's own name, then sends one picture request and one score request at a time
 * for each user ID. The callbacks append results to parallel lists, and when every list is
 * complete the lists are sorted together by score. OnGUI then draws one row per user, with the
 * player's row in yellow.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.MiniJSON;

public class FacebookLeaderboard : FacebookLogin
{

    bool gotPics = false;
    private bool picCommandCalled = false;
    private bool scoreCommandCalled = false;
    private bool displayRow_pic = false;
    private bool displayRow_score = false;
    private int currentPicIndex = 0;
    private int currentScoreIndex = 0;
    private string currentUserID;
    /// <summary>
    /// Both flags start true so the first picture and score requests can go out. Each callback sets
    /// its flag back to true, which allows the next request.
    /// </summary>
    private bool rowPicObtained = true;
    private bool rowScoreObtained = true;
    /// <summary>
    /// The pictures, scores and user IDs, together with the inherited friendName list, are
    /// parallel: index i in each list refers to the same person. The callbacks append in request
    /// order, and sortByScore reorders all four lists together.
    /// </summary>
    ArrayList FBFriendsProfilePictures = new ArrayList();
    ArrayList FBScores = new ArrayList();
    ArrayList friendUserID = new ArrayList();
    Dictionary<string, object> myFriends = new Dictionary<string, object>();
    Dictionary<string, object> friendDict = new Dictionary<string, object>();
    Dictionary<string, string> friend = new Dictionary<string, string>();
    private GUIStyle imageSettings = new GUIStyle();
    bool gotFriends = false;
    bool displayLeaderBoard = false;
    bool gotFriendPics = false;
    GUIStyle guiStyle = new GUIStyle();
    GUIStyle rankStyle = new GUIStyle();
    GUIStyle scoreStyle = new GUIStyle();
    GUIStyle myStatsGUIStyle = new GUIStyle();
    GUIStyle myStatsRankStyle = new GUIStyle();
    GUIStyle myStatsScoreStyle = new GUIStyle();
    bool gotScores = false;
    bool friendsFound = false;
    bool ranOnce = false;
    /// <summary>
    /// Touch dragging in Update changes this offset, and the scroll view in OnGUI reads it and
    /// writes it back.
    /// </summary>
    public Vector2 scrollPosition;
    public Font leaderboardPlayerNameFont;
    public Texture2D myProfilePic;
    private Touch touch;

    void Start()
    {
        // Only starts initialisation when no session exists. Update does nothing else until
        // FB.IsLoggedIn becomes true.
        if (!FB.IsLoggedIn)
        {
            FBInit();
        }

        // The white styles are for other players' rows. The yellow "myStats" styles hold the same
        // settings and are used for the logged-in player's row.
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

        scoreStyle.alignment = TextAnchor.MiddleRight;
        scoreStyle.font = leaderboardPlayerNameFont;
        scoreStyle.normal.textColor = Color.white;
        scoreStyle.margin.top = 10;
        scoreStyle.fontSize = 75;
        scoreStyle.clipping = TextClipping.Clip;

        myStatsScoreStyle.alignment = TextAnchor.MiddleRight;
        myStatsScoreStyle.font = leaderboardPlayerNameFont;
        myStatsScoreStyle.normal.textColor = Color.yellow;
        myStatsScoreStyle.margin.top = 10;
        myStatsScoreStyle.fontSize = 75;
        myStatsScoreStyle.clipping = TextClipping.Clip;

        rankStyle.alignment = TextAnchor.MiddleCenter;
        rankStyle.font = leaderboardPlayerNameFont;
        rankStyle.normal.textColor = Color.white;
        rankStyle.margin.top = 10;
        rankStyle.fontSize = 75;

        myStatsRankStyle.alignment = TextAnchor.MiddleCenter;
        myStatsRankStyle.font = leaderboardPlayerNameFont;
        myStatsRankStyle.normal.textColor = Color.yellow;
        myStatsRankStyle.margin.top = 10;
        myStatsRankStyle.fontSize = 75;

        imageSettings.margin.top = 10;
        imageSettings.margin.right = 1;
        imageSettings.alignment = TextAnchor.MiddleCenter;
        imageSettings.fixedWidth = 200;
    }

    void Update()
    {
      //Scroll Action
        if (Input.touchCount > 0)
        {
            touch = Input.touches[0];
            if (touch.phase == TouchPhase.Moved)
            {
                // The vertical drag in pixels is added to the scroll offset, so a finger moving up
                // or down scrolls the list.
                scrollPosition.y += touch.deltaPosition.y;
            }
      }

      //Returns to the main menu
      //If they click back to main menu or type ESC (When on pc) it returns back to the main menu
      if (Input.GetMouseButton(0) && backToMainMenu.HitTest(Input.mousePosition))
      {
        // GetMouseButton is true for every frame the button is held, so holding the button over
        // the back label triggers the load.
        Application.LoadLevel("MainMenu");
      }

      if (Input.GetKeyDown(KeyCode.Escape))
      {
        Application.LoadLevel("MainMenu");
      }

      if (FB.IsLoggedIn){
      //Called only once to obtain friends
      if (!gotFriends && !ranOnce)
      {
        getFBFriends();
        ranOnce = true;
      }
      else
      {
      if (gotFriends) //If friends are obtained, grab their profile pictures and name, sort, and display
      {
        Debug.Log("GOT THOSE FRIENDS: " + friendUserID.Count);
        if(rowPicObtained)
        {
          // The unconditional break makes this loop act like an if: at most one picture request is
          // sent per frame, and only after the previous one has answered. Because of this,
          // responses arrive in the same order as friendUserID.
          while(currentPicIndex < friendUserID.Count)
          {
            getUserProfilePicture((string)friendUserID[currentPicIndex]);
            picCommandCalled = true;
            rowPicObtained = false;
            currentPicIndex++;
            break;
          }
        }

        if(rowScoreObtained)
        {
          // Scores are requested the same way, one at a time, so FBScores stays aligned with
          // friendUserID.
          while(currentScoreIndex < friendUserID.Count)
          {
            getFBScore((string)friendUserID[currentScoreIndex]);
            scoreCommandCalled = true;
            rowScoreObtained = false;
            currentScoreIndex++;
            break;
          }
        }
        Debug.Log("Broke out! :P");
      }

      Debug.Log("NumOFpICS: " + FBFriendsProfilePictures.Count);
      // Once both flags are set, this runs on every frame. Re-sorting an already sorted list does
      // not change it, because ties keep their earlier order.
      if (gotScores && gotPics)
      {
        sortByScore();
        displayLeaderBoard = true;
      }
      }
    }
    }

  //Runs through each of their friend's profiles and grabs their userID and name
  //Once grabbed, stores that in an array to use later.
    public void getFBFriends()
    {
        friendsFound = false;
        // The response nests the friends under "friends" → "data", and each entry carries an "id"
        // and a "name".
        FB.API("/me?fields=friends.fields(name,id)",
            Facebook.HttpMethod.GET,
            getFBFriendsCallBack);
    }

    void getFBFriendsCallBack(FBResult result)
    {
        if (result.Error == null)
        {
            friend = new Dictionary<string, string>();
            myFriends = Json.Deserialize(result.Text) as Dictionary<string, object>;

            if (myFriends.ContainsKey("data")){
              Debug.Log("Contains the key!!!!");
            }

            object frinds;
            List<object> friendslist = new List<object>();
            myFriends.TryGetValue ("friends", out frinds);
            Debug.Log("frindsH: " + frinds);
            // Without a "friends" key the list stays empty, and only the player's own entry is
            // added below.
            if (frinds != null)
                friendslist = (List<object>) ((Dictionary<string, object>)frinds)["data"];

            Debug.Log("friendsListCount" + friendslist.Count);
            for (int i = 0; i < friendslist.Count; i++)
            {
                if(friendslist.Count > 0)
                {
                    friendDict = (Dictionary<string, object>)friendslist[i];
                    // The ID and the name are appended as a pair, so friendUserID and friendName
                    // keep matching indexes.
                    friendUserID.Add((string)friendDict["id"]);
                    friendName.Add((string)friendDict["name"]);
                    Debug.Log(result.Text);

                    Debug.Log("friend Count: " + friend.Count);
                    Debug.Log(friend.ToString());
                }

            }

            // The player's own ID goes last. The matching name is appended later by
            // getUserFullNameCallback, which keeps both lists the same length before any pictures
            // or scores are requested.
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

    //Gets yourself's (current player playing game) full name.
    public void getUserFullName (string userID)
    {
        // The userID argument is not read, and the request always fetches the logged-in user's own
        // name.
        FB.API ("/me?fields=name",
            Facebook.HttpMethod.GET,
            getUserFullNameCallback);

    }
    public void getUserFullNameCallback(FBResult result)
    {
        if (result.Error == null)
        {
            Debug.Log("Name Callback!!");
            Debug.Log(result.Text);
            Dictionary<string, object> dict = Json.Deserialize(result.Text) as Dictionary<string, object>;
            myUserName = (string) dict["name"];
            Debug.Log("my username:" + myUserName);
            friendName.Add(myUserName);
            // Setting gotFriends here, and not in the friends callback, makes picture and score
            // loading wait until the player's own name has been added to friendName.
            gotFriends = true;
        }
        else
        {
            Debug.Log("getUserFullNameCallback: Error obtaining friend names!!!!");
        }
    }

    //Obtains the profile picture of the user provided
    string myUserName;
    Texture2D profilePicture;
    public GUIText loadingText;
    public GUIText backToMainMenu;
    public void getUserProfilePicture(string userID){
        profilePicGrabSuccess = false;
        Dictionary<string, string> formData = new Dictionary<string, string>();
        // These fields ask the Graph API for a large picture at 150×150. The response body is the
        // image, which comes back as result.Texture.
        formData.Add("type", "large");
        formData.Add("height", "150");
        formData.Add("width", "150");
        FB.API ("/"+userID+"/picture", Facebook.HttpMethod.GET, getUserProfilePictureCallback, formData);
    }

    //Used to obtain your profile pic!!
    public void getMyProfilePic (){
      Dictionary<string, string> formData = new Dictionary<string, string>();
      formData.Add("type", "large");
      formData.Add("height", "150");
      formData.Add("width", "150");
      FB.API ("/me/picture", Facebook.HttpMethod.GET, getMyProfilePictureCallback, formData);
    }

    /// <summary>
    /// Stores the player's own picture in myProfilePic. It does not change the leaderboard lists.
    /// </summary>
    void getMyProfilePictureCallback(FBResult result){
      Debug.Log("Picture attempt_local");
      Debug.Log(result.Text);
      profilePicture = result.Texture;
      if (profilePicture != null)
      {
        Debug.Log("Image Height" + profilePicture.height);
        Debug.Log("Image Width"  + profilePicture.width);
      }
      profilePicGrabSuccess = true;
      myProfilePic = profilePicture;
      if (gotFriendPics){
      }
  }

    void getUserProfilePictureCallback(FBResult result)
    {
        Debug.Log("Picture attempt_local");
        Debug.Log(result.Text);
        // The error is not checked, so the texture may be null. It is still appended, which keeps
        // the list the same length as friendUserID.
        profilePicture = result.Texture;
        if (profilePicture != null)
        {
            Debug.Log("Image Height" + profilePicture.height);
            Debug.Log("Image Width"  + profilePicture.width);
        }
        profilePicGrabSuccess = true;
        FBFriendsProfilePictures.Add(profilePicture);
        rowPicObtained = true;
        displayRow_pic = true;
        Debug.Log("Row pic Obtained!!!");
        // The pictures are complete when there is one per user ID, for example 4 pictures for 3
        // friends plus the player.
        if(FBFriendsProfilePictures.Count == friendUserID.Count)
        {
            gotFriendPics = true;
            gotPics = true;
        }
    }


    //Given a certain player, get their score!!
    private void getFBScore(string userID)
    {
        // The /{id}/scores endpoint returns a "data" list whose first entry holds the "score" for
        // this app.
        FB.API ("/" + userID + "/scores",
            Facebook.HttpMethod.GET,
            getFBScoreCallback);
    }

    private void getFBScoreCallback(FBResult result)
    {
        if (result.Error == null)
        {
            Debug.Log(result.Text);
            var dict = Json.Deserialize(result.Text) as Dictionary<string, object>;
            var dataArray = dict["data"] as List<object>;
            Dictionary<string, object> firstDict;
            try
            {
                // A user with no score has an empty data list. Indexing element 0 then throws, and
                // that person gets a score of 0.
                firstDict = dataArray[0] as Dictionary<string, object>;
            }
            catch (ArgumentOutOfRangeException)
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
            // The JSON value is stored as it is (MiniJSON yields numbers as long). sortByScore
            // later parses its string form as an int, so scores must fit in the int range.
            var score = firstDict["score"];
            Debug.Log("My facebook score is: " + score);
            FBScores.Add(score);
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

    void OnGUI()
    {
    // Until sorting has run, only the loading text is shown.
    if (displayLeaderBoard)
    {
      loadingText.enabled = false;
      GUILayout.BeginHorizontal();
        GUILayout.BeginVertical();
        // The header rows use the same column widths as the data columns (200, 200, 600, 200) so
        // the headings line up above them.
        GUILayout.Box("Leaderboard", rankStyle, GUILayout.Width(1100), GUILayout.Height(200));
        GUILayout.EndVertical();
        GUILayout.BeginVertical();
        GUILayout.Box(string.Empty, imageSettings, GUILayout.Width(10), GUILayout.Height(200));
        GUILayout.EndVertical();
        GUILayout.BeginVertical();
        GUILayout.Box(string.Empty, guiStyle, GUILayout.Width(10), GUILayout.Height(200));
        GUILayout.EndVertical();
        GUILayout.BeginVertical();
        GUILayout.Box(string.Empty, scoreStyle, GUILayout.Width(10), GUILayout.Height(200));
        GUILayout.EndVertical();
      GUILayout.EndHorizontal();

      GUILayout.BeginHorizontal();
        GUILayout.BeginVertical();
        GUILayout.Box("Rank", rankStyle, GUILayout.Width(200), GUILayout.Height(100));
        GUILayout.EndVertical();
        GUILayout.BeginVertical();
        GUILayout.Box(string.Empty, imageSettings, GUILayout.Width(200), GUILayout.Height(100));
        GUILayout.EndVertical();
        GUILayout.BeginVertical();
        GUILayout.Box("Name", guiStyle, GUILayout.Width(600), GUILayout.Height(100));
        GUILayout.EndVertical();
        GUILayout.BeginVertical();
        GUILayout.Box("Score", scoreStyle, GUILayout.Width(200), GUILayout.Height(100));
        GUILayout.EndVertical();
      GUILayout.EndHorizontal();

      // The view fills the screen, so everything below the headers scrolls. Each column is a
      // separate vertical group, and rows line up across columns only because every group draws
      // one fixed-height box per index.
      scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(Screen.width),GUILayout.Height(Screen.height));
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
    }


    /// <summary>
    /// The rank is the position in the sorted list plus one, so the highest score shows as 1.
    /// </summary>
    void populatePlayerRank(){
      for (int i = 0; i < friendUserID.Count; i++)
      {
        // The player's row is found by matching FB.UserId, and it uses the yellow style.
        if ((string)friendUserID[i] == FB.UserId){
          GUILayout.Box((i+1).ToString(), myStatsRankStyle, GUILayout.Width(200), GUILayout.Height(200));
        }
        else{
          GUILayout.Box((i+1).ToString(), rankStyle, GUILayout.Width(200), GUILayout.Height(200));
        }
      }
    }

    void populatePlayerPhotos()
    {
      for(int i = 0; i < friendUserID.Count; i++)
      {
          // The loop runs up to friendUserID.Count, so it relies on the picture list having the
          // same length, which gotPics guarantees before display starts.
          GUILayout.Box((Texture2D)FBFriendsProfilePictures[i], imageSettings, GUILayout.Width(200), GUILayout.Height(200));
      }
    }

    void populatePlayerName()
    {
      for(int i = 0; i < friendUserID.Count; i++)
      {
        if ((string)friendUserID[i] == FB.UserId){
          // friendName[i] matches friendUserID[i] because both lists were appended in pairs and
          // reordered together.
          GUILayout.Box((string)friendName[i], myStatsGUIStyle, GUILayout.Width(600), GUILayout.Height(200));
        }
        else{
          GUILayout.Box((string)friendName[i], guiStyle, GUILayout.Width(600), GUILayout.Height(200));
        }
      }
    }

    void populatePlayerScores()
    {
      for (int i = 0; i < friendUserID.Count; i++)
      {
        if ((string)friendUserID[i] == FB.UserId){
          // ToString works for both the boxed int 0 and the long values read from JSON.
          GUILayout.Box(FBScores[i].ToString(), myStatsScoreStyle, GUILayout.Width(200), GUILayout.Height(200));
        }
        else{
          GUILayout.Box(FBScores[i].ToString(), scoreStyle, GUILayout.Width(200), GUILayout.Height(200));
        }
      }
    }

    void sortByScore()
    {
       // All four lists are copied out and then cleared, so they can be rebuilt from the copies in
       // score order.
       object[] _FBScores = new object[FBScores.Count];
       object[] _pics = new object[FBFriendsProfilePictures.Count];
       object[] names = new object[friendName.Count];
       object[] userID = new object[friendUserID.Count];

        FBScores.CopyTo(_FBScores);
        FBFriendsProfilePictures.CopyTo(_pics);
        friendName.CopyTo(names);
        friendUserID.CopyTo(userID);

        ArrayList cloneScores = new ArrayList(_FBScores);
        ArrayList clonePics = new ArrayList(_pics);
        ArrayList cloneNames = new ArrayList(names);
        ArrayList cloneID = new ArrayList(userID);

        FBScores.Clear();
        FBFriendsProfilePictures.Clear();
        friendName.Clear();
        friendUserID.Clear();
        Debug.Log("FBScores cleared: + Count: " + FBScores.Count);
        int max = 0;
        int maxIndex = 0;


        // This is a selection sort on the copies. Each pass moves the entry with the highest
        // remaining score to the end of the rebuilt lists. Example: scores [5, 0, 9] give 9 first,
        // then 5, then 0, resulting in [9, 5, 0].
        while(cloneScores.Count > 0)
        {
            for(int i = 0; i < cloneScores.Count; i++)
            {
                // Because the comparison is strict and starts from 0, the first of several equal
                // scores is kept, and a pass where every score is 0 or below picks index 0.
                if(int.Parse(cloneScores[i].ToString()) > max)
                {
                    max = int.Parse(cloneScores[i].ToString());
                    maxIndex = i;
                }
            }
            // The same index is taken from all four copies so each row keeps its picture, name and
            // ID.
            FBScores.Add(cloneScores[maxIndex]);
            FBFriendsProfilePictures.Add(clonePics[maxIndex]);
            friendName.Add(cloneNames[maxIndex]);
            friendUserID.Add(cloneID[maxIndex]);
            Debug.Log("Score readded");
            cloneScores.RemoveAt(maxIndex);
            clonePics.RemoveAt(maxIndex);
            cloneNames.RemoveAt(maxIndex);
            cloneID.RemoveAt(maxIndex);
            Debug.Log("Score removed: ScoresArraySize: " + cloneScores.Count);
            // The maximum is reset after each pass. Otherwise the next pass would compare against
            // the value that was just removed.
            max = 0;
            maxIndex = 0;
        }

    }

 }
