using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.MiniJSON;
using Facebook;

//Inherited by LeadboardCode
public class FacebookLogin : MonoBehaviour {
	
	/// <summary>
	/// Base class for the leaderboard: initialisation, login and wall posts.
	/// </summary>
	public GUITexture pictureBox;
	
	public bool isFBInitialized = false;
	public bool profilePicGrabSuccess = false;

	public bool loginFailed = false;
	
	private string lastResponse = string.Empty;
	
	private Dictionary<string, string[]> FeedProperties = new Dictionary<string, string[]>();

	public ArrayList friendName = new ArrayList();
	
	//Wall Post Variables
	private string postID = string.Empty;

	void Start () {

		FBInit();

	}//End start
	
	// Update is called once per frame
	void Update () {
			
			
		
	}//End update
	
	public void FBInit()
	{
		// Initialisation is asynchronous; login is started from the completion callback.
		FB.Init(onFBInitComplete, OnHideUnity, null);
	}//End FBInit
	
	private void onFBInitComplete()
	{
		isFBInitialized = true;
		Debug.Log("Facebook was initialized");
		CallFBLogin();
	}//End FBInitComplete
	
	private void OnHideUnity(bool isGameShown)
	{
		Debug.Log ("Is game showing? " + isGameShown);
	}//End OnHideUnity
	
	public void CallFBLogin()
	{
		if(isFBInitialized)
		{
			// Requests email, publishing and friends-list permissions in one login.
			FB.Login("email,publish_actions,user_friends", LoginCallback);
		}//End if/else
		else
		{
			Debug.Log ("Facebook must first be initialized");
		}//End if/else
		
	}//End CallFBLogin


	private void LoginCallback(FBResult result)
	{
		if(result.Error != null)
		{
			lastResponse = "Error Response:\n" + result.Error;
		
			loginFailed = true;
		}//End if
		else if(!FB.IsLoggedIn)
		{
			lastResponse = "Login cancelled by Player";
			
			loginFailed = true;
		}//End else if
		else
		{
			loginFailed = false;
			lastResponse = "Login was successful!";

			FB.PublishInstall(null);

			// Stores the login flag under the "FacebookLoggedIn" key.
			PlayerPrefs.SetInt("FacebookLoggedIn",1);

		}//End if
		
		Debug.Log(lastResponse);
	}//End LoginCallback
	
	/// <summary>
	/// Posts a feed story; does nothing but log when not logged in.
	/// </summary>
	public void postToUserWall(string name, string caption, string description, string pictureURL)
	{
		if(FB.IsLoggedIn)
		{
			Dictionary<string, string> queryParams = new Dictionary<string, string>();
			queryParams.Add("name",name);
			queryParams.Add("caption",caption);
			queryParams.Add("description",description);
			queryParams.Add("picture",pictureURL);
			FB.API("me/feed", HttpMethod.POST, postToUserCallback, queryParams);

			Debug.Log("Post attempted");
			

			
		}//End if
		else
		{
			Debug.Log("You must log in before using this function");
		}//End if
		
	}//End postToUserWall()
	
	private void postToUserCallback(FBResult result)
	{
		if(result.Error == null)
		{
			Debug.Log ("Status post successful!");
			
			Debug.Log ("Result text: " + result.Text);
		}//End if
		else
		{
			Debug.Log("Status post failed");
			Debug.Log ("Result text: " + result.Text);
		}//End if/else
	}//End postStatusUpdateCallback
	
	
}//End Class LoginCode
