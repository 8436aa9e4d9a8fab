/*
 * Runs the main menu scene, tying menu clicks, a banner ad, a connectivity check and Facebook
 * login, scores and sharing together. Start reads saved PlayerPrefs flags to decide auto-login,
 * tutorial routing and the share text, then starts a ping every six seconds. The ping coroutine
 * writes thereIsConnection, which Update and the click handler read to show, grey or block the
 * Facebook controls. Once online and logged in, Update asks for the player's Facebook score once,
 * and its callback may upload the last total score and open a feed dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.MiniJSON;
using System;
using Facebook;

public class MainMenu : FacebookLogin {

    public GUIText start, exit, launchTutorial, highScore_Barrel, leaderBoardText, exit_and_LogOff;
    public GUITexture facebookLogin, bragTexture;
    public GUIText noInternetConnectionText;
    public GUITexture blackTexture, facebookFollowButton, twitterFollowButton;
    /// <summary>
    /// Set while a Facebook login is under way, whether from auto-login or a click; a further click
    /// on the login button then schedules a menu reload instead of starting another login.
    /// </summary>
    private bool buttonPressed;
    private GameObject bannerADHolderObject;
    /// <summary>
    /// bannerRequested limits the banner request to one per load. doubleCheckPing, once a ping
    /// fails, makes recovery need three successful pings. playerPrefsSet limits the FbAutoLogin
    /// write to once. followPressed turns a repeat click on either follow button into a menu
    /// reload.
    /// </summary>
    private bool bannerRequested, doubleCheckPing, playerPrefsSet, followPressed;
    /// <summary>
    /// Counts completed pings since the last failure and only matters while doubleCheckPing is set;
    /// it goes back to 0 when it reaches 3.
    /// </summary>
    private int pingCheck;
    private int highScore, facebookHighScore;
    /// <summary>
    /// Once set, Update doesn't request the Facebook score again.
    /// </summary>
    private bool gotScore, scoreUpdated, fbAutoLogin;
    private string lastSurvivalTime;
    /// <summary>
    /// firstGame sends the start button to the tutorial instead of the game.
    /// </summary>
    private bool firstGame = true, firstLogin = true;

    //Use this for Feed Sharing
    public string FeedToId = string.Empty;
    public string FeedLink = string.Empty;
    public string FeedLinkName = string.Empty;
    public string FeedLinkCaption = string.Empty;
    public string FeedLinkDescription = string.Empty;
    public string FeedPicture = string.Empty;
    public string FeedMediaSource = string.Empty;
    public string FeedActionName = string.Empty;
    public string FeedActionLink = string.Empty;
    public string FeedReference = string.Empty;
    public bool IncludeFeedProperties = false;
    /// <summary>
    /// Handed to FB.Feed as properties only when IncludeFeedProperties is true; otherwise null is
    /// passed.
    /// </summary>
    private Dictionary<string, string[]> FeedProperties = new Dictionary<string, string[]>();
    /// <summary>
    /// Starts true so the menu treats the device as online until the first ping finishes;
    /// internetConnectionAvailable writes it after each check.
    /// </summary>
    public bool thereIsConnection = true;

    public string postName;
    public string postCaption;
    public string postDescription;
    public string postPictureURL;
    public Vector3 scale;

	// Use this for initialization
	void Start () {
	
        //Are we logged in through facebook?
        if(PlayerPrefs.GetInt("FbAutoLogin") == 1)
        {
            // A saved auto-login flag marks a login as already in progress, so the login button
            // can't start a second one, and Facebook is initialized when no session is active yet.
            buttonPressed = true;

            if(!FB.IsLoggedIn)
            {
                FBInit();
            }  
        }




        //Reset the blacktexture opacity, so the game will be visible after screen fades out.
        if(PlayerPrefs.GetInt("MainMenuReset") == 1)
        {
            // resetMainMenu sets this flag before reloading, so the black overlay is hidden only
            // on that reload; clearing it means the next ordinary load keeps the overlay.
            PlayerPrefs.SetInt("MainMenuReset", 0);
            blackTexture.enabled = false;
        }

        // Formats the saved survival seconds as m:ss: 125 gives 2 and 5, and the padding branch
        // yields "2:05"; 130 gives "2:10".
        int minutes = PlayerPrefs.GetInt("LastSurvivalTime") / 60;
        int seconds = PlayerPrefs.GetInt("LastSurvivalTime") % 60;

        if(seconds < 10)
        {
            lastSurvivalTime = minutes + ":0" + seconds;
        }
        else
        {
            lastSurvivalTime = minutes + ":" + seconds;
        }

        //Get the last total Score and write that to the game?
        FeedLinkDescription = "I just scored " + PlayerPrefs.GetInt("LastTotalScore") + " points surviving for " + lastSurvivalTime + " in Subsist by Dalleto";


        // A missing key reads as 0, so a player who never stored FirstLogin counts as a first
        // login.
        if(PlayerPrefs.GetInt("FirstLogin") == 0)
        {
            firstLogin = true;
        }
        else
        {
            firstLogin = false;
        }

        


        //Check if you are logged in, if so then enable the brag button. Otherwise not.
        if(FB.IsLoggedIn && thereIsConnection)
        {
            // Logged in and online: the login button is hidden, the in-progress flag is cleared
            // and sharing is offered.
            facebookLogin.enabled = false;
            buttonPressed = false;
            bragTexture.enabled = true;
        }

        else
        {

            // Offline, the login button keeps its scene state here; Update hides it on the next
            // frame while thereIsConnection is false.
            if(thereIsConnection)
            {
                facebookLogin.enabled = true;
            }
            bragTexture.enabled = false;
        }



        // A FirstGame of 0 or a missing key sends the start button to the tutorial; values other
        // than 0 or 1 keep the default of true.
        if(PlayerPrefs.GetInt("FirstGame") == 0)
        {
            firstGame = true;
        }
        else if (PlayerPrefs.GetInt("FirstGame") == 1)
        {
            firstGame = false;
        }

        highScore_Barrel.text = "HighScore: " + PlayerPrefs.GetInt("HighScore");

        // Starts at once and repeats every six seconds; each coroutine waits at most about five
        // seconds, so one check normally ends before the next begins.
        InvokeRepeating("startInternetCheckCoroutine", 0.0f, 6.0f);
	}

    /// <summary>
    /// InvokeRepeating calls a method by name, so this wrapper is what starts the coroutine on each
    /// repeat.
    /// </summary>
    private void startInternetCheckCoroutine()
    {
        StartCoroutine("internetConnectionAvailable");
    }
	
	// Update is called once per frame
	void Update () {


        // Clicks are handled first, so a click that loads another scene acts before this frame's
        // restyling.
        clickMainMenu();

        if(!bannerRequested)
        {
            // Needs an object named AdsObject carrying BannerADScript; the reference is kept so
            // clickMainMenu can destroy the banner before loading the game, tutorial or
            // leaderboard scene.
            bannerADHolderObject = GameObject.Find("AdsObject");
            bannerADHolderObject.GetComponent<BannerADScript>().RequestBanner();
            bannerRequested = true;
        }

        if (thereIsConnection)
        {
            if (FB.IsLoggedIn)
            {
                firstLogin = false;
                if(!playerPrefsSet)
                {
                    // Written once per load so the next Start logs in automatically; the
                    // exit-and-log-off button sets it back to 0.
                    PlayerPrefs.SetInt("FbAutoLogin", 1);
                    playerPrefsSet = true;
                }
                
                facebookLogin.enabled = false;
                exit_and_LogOff.color = Color.white;
                leaderBoardText.color = Color.white;
                bragTexture.enabled = true;
            }

            else
            {

                // Online but logged out: login is offered, while log-off and leaderboard are
                // greyed because both need a session.
                facebookLogin.enabled = true;
                exit_and_LogOff.color = Color.grey;
                leaderBoardText.color = Color.gray;
                bragTexture.enabled = false;
                noInternetConnectionText.enabled = false;

            }

        }

        else 
        {
            // Offline: no Facebook control is usable, so login is hidden as well.
            facebookLogin.enabled = false;
            exit_and_LogOff.color = Color.grey;
            leaderBoardText.color = Color.gray;
            bragTexture.enabled = false;
        }

        // Runs once per load; the cached highScore supplies the number in the highscore text that
        // getFBScoreCallback shares.
        if (thereIsConnection && FB.IsLoggedIn && !gotScore)
        {
        
                highScore = PlayerPrefs.GetInt("HighScore");
                getFBScore("me");
                gotScore = true;
                
            
        }
        


        }

    
    
    
    /// <summary>
    /// Touch counterpart of clickMainMenu, covering the start, tutorial, login and exit controls.
    /// </summary>
    public void touchMainMenu()
    {
        if (Input.touches.Length > 0)
        {
            for (int i = 0; i < Input.touches.Length; i++)
            {

                // The inner test narrows this one, so only Stationary and Moved touches reach the
                // hit tests.
                if (Input.touches[i].phase == TouchPhase.Stationary || Input.touches[i].phase == TouchPhase.Began || Input.touches[i].phase == TouchPhase.Ended || Input.touches[i].phase == TouchPhase.Moved)
                {
                    if (Input.touches[i].phase == TouchPhase.Stationary || Input.touches[i].phase == TouchPhase.Moved)
                    {



                        if (start.HitTest(Input.touches[i].position))
                        {

                            if (!firstGame)
                            {
                                Application.LoadLevel("Scene");
                            }
                            else
                            {
                                PlayerPrefs.SetInt("StartGame", 1);
                                Application.LoadLevel("Tutorial_new");
                            }

                        }



                        if (launchTutorial.HitTest(Input.touches[i].position))
                        {
                            Application.LoadLevel("Tutorial_new");
                        }

                        if (facebookLogin.HitTest(Input.touches[i].position) && !FB.IsLoggedIn && thereIsConnection)
                        {
                            logInToFacebook();
                        }
                       
                        if (exit.HitTest(Input.touches[i].position))
                        {
                            Application.Quit();
                        }
                    }

                }




            }



        }


    }

    /// <summary>
    /// Reacts to a left-button release; each element's hit test is checked on its own rather than
    /// as an else chain.
    /// </summary>
    public void clickMainMenu()
    {
        if(Input.GetMouseButtonUp(0))
        {
            if (start.HitTest(Input.mousePosition))
            {
                // A returning player goes straight to the game, first destroying the menu music
                // object, which would otherwise survive the load through DontDestroyOnLoad; a
                // first game sets StartGame and opens the tutorial.
                if (!firstGame)
                {
                    bannerADHolderObject.GetComponent<BannerADScript>().destroyBanner();
                    Destroy(MainMenuSoundControl.Instance.gameObject);
                    Application.LoadLevel("Scene");
                }
                else
                {
                    bannerADHolderObject.GetComponent<BannerADScript>().destroyBanner();
                    PlayerPrefs.SetInt("StartGame", 1);
                    Application.LoadLevel("Tutorial_new");
                }

            }



            if (launchTutorial.HitTest(Input.mousePosition))
            {
                bannerADHolderObject.GetComponent<BannerADScript>().destroyBanner();
                Application.LoadLevel("Tutorial_new");
            }

            // Uses the same conditions under which Update shows the leaderboard text in white.
            if (leaderBoardText.HitTest(Input.mousePosition) && FB.IsLoggedIn && thereIsConnection)
            {
                bannerADHolderObject.GetComponent<BannerADScript>().destroyBanner();
                Application.LoadLevel("FacebookLeaderboard");
            }

           



            // Any click here clears auto-login, but the app quits only when logged in; when
            // offline the logout call is skipped and the app still quits.
            if (exit_and_LogOff.HitTest(Input.mousePosition))
            {
                PlayerPrefs.SetInt("FbAutoLogin", 0);
                Debug.Log("AutoLogin: " + PlayerPrefs.GetInt("FbAutoLogin"));
                if (FB.IsLoggedIn)
                {
                    if(thereIsConnection)
                    {
                        FB.Logout();
                    }
                    Application.Quit();
                   
                    
                }
            }

            if (facebookFollowButton.HitTest(Input.mousePosition))
            {
                // The first click on either follow button opens its page; later clicks on either
                // button schedule resetMainMenu one second later.
                if (!followPressed)
                {
                    Application.OpenURL("https://www.facebook.com/connectwithDalleto");
                    followPressed = true;

                }

                else
                {
                    Invoke("resetMainMenu", 1.0f);
                    
                }
            }




            if (twitterFollowButton.HitTest(Input.mousePosition))
            {
               
                if(!followPressed)
                {
                    Application.OpenURL("https://www.twitter.com/DalletoSocial");
                    followPressed = true;
                    
                }

                else
                {
                    Invoke("resetMainMenu", 1.0f);
                }
            }

            if (facebookLogin.HitTest(Input.mousePosition))
            {

                // The first click hides the button and starts the login; while a login is pending,
                // further clicks schedule resetMainMenu after three seconds, which clears
                // buttonPressed and reloads.
                if (!FB.IsLoggedIn && !buttonPressed && thereIsConnection)
                {
                    Debug.Log("Login facebook");
                    facebookLogin.enabled = false;
                    buttonPressed = true;
                    logInToFacebook();
                }

                else if(buttonPressed)
                {
                    Invoke("resetMainMenu", 3.0f);
                }

            }

            if (bragTexture.HitTest(Input.mousePosition))
            {

                bannerADHolderObject.GetComponent<BannerADScript>().destroyBanner();
                if (FB.IsLoggedIn)
                {
                    // Rebuilt here so the shared text carries the current LastTotalScore rather
                    // than the value read in Start.
                    FeedLinkDescription = "I just scored " + PlayerPrefs.GetInt("LastTotalScore") + " points surviving for " + lastSurvivalTime + " in Subsist by Dalleto";
                    CallFBFeed();
                }

                
            }

            if (exit.HitTest(Input.mousePosition))
            {
                Application.Quit();
            }

        }
    }

    /// <summary>
    /// Relies on the FacebookLogin base class: the login is called directly once the SDK reports it
    /// is initialized, otherwise only FBInit runs.
    /// </summary>
    private void logInToFacebook()
    {

        if (isFBInitialized)
        {

            Debug.Log("FB already initialized!");
            CallFBLogin();

        }
        else
        {
            FBInit();

        }

    }

    /// <summary>
    /// Logs out, clears the FacebookLoggedIn pref and reloads the menu scene so its controls are
    /// set up again from the new state.
    /// </summary>
    private void logOutFacebook()
    {
        FB.Logout();
        PlayerPrefs.SetInt("FacebookLoggedIn", 0);
        Application.LoadLevel("MainMenu");
        Debug.Log("Log out called");
    }

    //Check if something happens
    private void Callback(FBResult response)
    {
        Debug.Log(response.Text);
    }

    /// <summary>
    /// Opens the Facebook feed dialog filled from the public Feed fields; Callback only logs the
    /// response text.
    /// </summary>
    private void CallFBFeed()
    {


        Dictionary<string, string[]> feedProperties = null;
        if (IncludeFeedProperties)
        {
            feedProperties = FeedProperties;
        }
        FB.Feed(
            toId: FeedToId,
            link: FeedLink,
            linkName: FeedLinkName,
            linkCaption: FeedLinkCaption,
            linkDescription: FeedLinkDescription,
            picture: FeedPicture,
            mediaSource: FeedMediaSource,
            actionName: FeedActionName,
            actionLink: FeedActionLink,
            reference: FeedReference,
            properties: feedProperties,
            callback: Callback);


    }





    /// <summary>
    /// Pings a fixed address, polling every 0.1 seconds for up to five seconds. After any failure,
    /// doubleCheckPing stays set for the rest of the scene, so coming back online takes three
    /// completed pings in a row. For example, fail, ok, ok, ok restores the connection on the third
    /// ok, and a failure in between restarts the count.
    /// </summary>
    IEnumerator internetConnectionAvailable()
    {
        Debug.Log("Coroutine run!");

        Ping pingMasterServer = new Ping("8.8.8.8");
        Debug.Log(pingMasterServer.ip);
        float startTime = Time.time;

        while (!pingMasterServer.isDone && Time.time < (startTime + 5.0f))
        {
            yield return new WaitForSeconds(0.1f);
        }
        
        if(pingMasterServer.isDone)
        {
            Debug.Log("Internet connection available");
            Debug.Log("Ping time: " + pingMasterServer.time);
            if (!doubleCheckPing)
            {
                thereIsConnection = true;
            }
            else
            {
                pingCheck += 1;
                if (pingCheck == 3)
                {
                    pingCheck = 0;
                    thereIsConnection = true;
                    Debug.Log("Changed!");
                }
            }
        }

        else
        {
            Debug.Log("Internet connection not available");
            pingCheck = 0;
            doubleCheckPing = true;
            thereIsConnection = false;
        }


    }

    private void resetLoginButton()
    {
        buttonPressed = false;
    }

    /// <summary>
    /// Requests the user's scores from the Graph API with GET and hands the reply to
    /// getFBScoreCallback.
    /// </summary>
    private void getFBScore(string userID)
    {
        string query = "/" + userID + "/scores";
        FB.API(query, HttpMethod.GET, getFBScoreCallback);


    }

    /// <summary>
    /// Reads the data list from the JSON reply; an empty list counts as a server score of 0. If
    /// LastTotalScore beats the server score and FacebookScoreUploaded is 0, the local score is
    /// posted: a server score of 120 and a local score of 150 uploads 150. FacebookScoreUploaded is
    /// then set to 1 either way. A pending NewHighScoreObtained flag opens a highscore feed dialog
    /// and is cleared, though in the empty case only when the local score is above 0.
    /// </summary>
    private void getFBScoreCallback(FBResult result)
    {
        if(result.Error == null)
        {
            Debug.Log("Entered Score Callback");
            Debug.Log(result.Text);

            Dictionary<string, object> resultDictionary = Json.Deserialize(result.Text) as Dictionary<string, object>;
            List<System.Object> dataList = resultDictionary["data"] as List<System.Object>;

            Dictionary<string, object> entry;
           
            try
            {
                // On an empty data list the indexer throws ArgumentOutOfRangeException, which the
                // catch below turns into the no-score path.
                entry = dataList[0] as Dictionary<string, object>;
            }


            catch(ArgumentOutOfRangeException)
            {
                //If there is nothing on the server currently

                facebookHighScore = 0;

                if (PlayerPrefs.GetInt("LastTotalScore") > facebookHighScore && !scoreUpdated)
                {

                    //Only update facebookscore ONCE!
                    if (PlayerPrefs.GetInt("FacebookScoreUploaded") == 0)
                    {
                        updateFBScore(PlayerPrefs.GetInt("LastTotalScore"));
                        PlayerPrefs.SetInt("FacebookScoreUploaded", 1);
                    }


                    //Test if the player actually got a higscore, only then show feed
                    if (PlayerPrefs.GetInt("NewHighScoreObtained") == 1)
                    {
                        postDescription = "I just got a highscore of " + highScore + " in Subsist";

                        FeedLinkDescription = "I got a new Highscore of " + highScore + " points in Subsist by Dalleto";
                        CallFBFeed();
                        PlayerPrefs.SetInt("NewHighScoreObtained", 0);
                    }


                }
                Debug.Log("My Facebook Score : " + facebookHighScore);
                PlayerPrefs.SetInt("FacebookScoreUploaded", 1);
                gotScore = true;


                // Returns here because entry was never assigned.
                return;
            }

            object score = entry["score"];




            Debug.Log("My facebook score is: " + score);

            //Get FB high score and set NewFBHighscoreText if player got a higher score.

            int.TryParse(score.ToString(), out facebookHighScore);
            Debug.Log("Facebook highscore: " + facebookHighScore);

                if (PlayerPrefs.GetInt("LastTotalScore") > facebookHighScore && !scoreUpdated)
                {

                //Only update facebookscore ONCE!
                    if (PlayerPrefs.GetInt("FacebookScoreUploaded") == 0)
                    {
                        updateFBScore(PlayerPrefs.GetInt("LastTotalScore"));


                        PlayerPrefs.SetInt("FacebookScoreUploaded", 1);
                    }


                }

                PlayerPrefs.SetInt("FacebookScoreUploaded", 1);
                gotScore = true;

                if (PlayerPrefs.GetInt("NewHighScoreObtained") == 1)
                {
                    postDescription = "I just got a highscore of " + highScore + " in Subsist";

                    FeedLinkDescription = "I got a new Highscore of " + highScore + " points in Subsist by Dalleto";
                    CallFBFeed();
                    PlayerPrefs.SetInt("NewHighScoreObtained", 0);
                }


        }

        else
        {
            Debug.Log(result.Error);
            Debug.Log("Unable to obtain score");
        }



    }

    /// <summary>
    /// Posts the score as a string form field to /me/scores; updateFBScoreCallBack handles the
    /// reply.
    /// </summary>
    private void updateFBScore(int score)
    {

        Dictionary<string, string> setScore = new Dictionary<string, string>();
        setScore.Add("score", score.ToString());

        FB.API("/me/scores", HttpMethod.POST, updateFBScoreCallBack, setScore);

    }

    private void updateFBScoreCallBack(FBResult result)
    {
        if (result.Error == null)
        {
            Debug.Log(result.Text);


            // Only a reply body of exactly "true" is logged as a successful post.
            if (result.Text == "true")
            {
                Debug.Log("Score successfully posted");
            }
        }
        else
        {
            Debug.Log(result.Text);
            Debug.Log(result.Error);
        }

    }

    //This function post to the user's wall
    public void postToUserWall(string name, string caption, string description, string pictureURL)
    {

        // Sends the name, caption, description, picture and a fixed link as form fields to the
        // me/feed Graph endpoint; without a session it only logs.
        if (FB.IsLoggedIn)
        {
            Dictionary<string, string> queryParams = new Dictionary<string, string>();
            queryParams.Add("name", name);
            queryParams.Add("caption", caption);
            queryParams.Add("description", description);
            queryParams.Add("picture", pictureURL);
            queryParams.Add("link", "www.dalleto.example/games/subsist");

            FB.API("me/feed", Facebook.HttpMethod.POST, postToUserCallback, queryParams);
            Debug.Log("Post attempted");
        }

        else
        {
            Debug.Log("You must log in before using this function");
        }


    }

    //Tell the user if the status post was successful or not
    private void postToUserCallback(FBResult result)
    {
        if (result != null)
        {
            Debug.Log("Status post successful!");
            Debug.Log("Result text: " + result.Text);
        }

        else
        {
            Debug.Log("Status post failed");
            Debug.Log("Result text: " + result.Text);
        }

    }

    /// <summary>
    /// MainMenuReset makes the reloaded scene's Start hide the black overlay at once instead of
    /// waiting for the fade.
    /// </summary>
    private void resetMainMenu()
    {
        buttonPressed = false;
        PlayerPrefs.SetInt("MainMenuReset", 1);
        Application.LoadLevel("MainMenu");
    }


}
