/*
 * Decides at scene start whether to log in to Facebook automatically, based on the FbAutoLogin
 * preference, and loads the MainMenu scene once the login has succeeded or failed. A separate
 * coroutine probes connectivity by pinging a fixed address and updates thereIsConnection.
 */
using UnityEngine;
using System.Collections;

public class FBAutoLogin : FacebookLogin {


	private int pingCheck = 0;
	private bool doubleCheckPing = false;
	private bool thereIsConnection = false;

	public GUIText connectingToFacebookText;
	
	void Start () {
		if(PlayerPrefs.GetInt("FbAutoLogin") == 1){
			connectingToFacebookText.enabled = true;
			FBInit();
		} else {
			connectingToFacebookText.enabled = false;
			Application.LoadLevel("MainMenu");
		}


	}
	
	// Update is called once per frame
	void Update () {
		if(FB.IsLoggedIn || loginFailed) {
			Application.LoadLevel("MainMenu");
		}
	}




	/// <summary>
	/// Polls the ping every 0.1 s for up to 7 s. Once a ping has failed, doubleCheckPing stays set,
	/// and five successful runs in a row are needed before thereIsConnection becomes true again; a
	/// failure in between resets the count.
	/// </summary>
	IEnumerator internetConnectionAvailable() {
		
		Debug.Log ("Coroutine run!");
		Ping pingMasterServer = new Ping("8.8.8.8");
		Debug.Log (pingMasterServer.ip);
		
		float startTime = Time.time;
		
		while (!pingMasterServer.isDone && Time.time < startTime + 7.0f) {      
			yield return new WaitForSeconds(0.1f);
		}
		
		if(pingMasterServer.isDone) {
			
			Debug.Log ("Internet connection available");
			Debug.Log ("Ping time: " + pingMasterServer.time);
			
			if(!doubleCheckPing) {
				thereIsConnection = true;
			}
			else {
				pingCheck++;
				if(pingCheck == 5) {
					pingCheck = 0;
					thereIsConnection = true;
					Debug.Log("Changed!");
				}
			}
			
		} else {
			Debug.Log ("Internet connection not available");
			pingCheck = 0;
			doubleCheckPing = true;
			
			
			thereIsConnection = false;
		} //else

	} //IEnumerator
}
