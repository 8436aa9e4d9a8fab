using UnityEngine;

public class FireDoubleShot : MonoBehaviour {
	
	public float shotVelocity;
	private float X;
	private GameObject inputControlsGameObject;
	
	void Start () 
	{
		GameObject gameManagerObject = GameObject.Find("GameManagerObject");
		// Runs only while the double or triple shot power-up is active; otherwise the shot keeps
		// its spawn velocity.
		if(gameManagerObject.GetComponent<GameManager>().isDoubleShotEnabled() ||gameManagerObject.GetComponent<GameManager>().isTripleShotEnabled() )
		{
			X = transform.localScale.x;
			
			inputControlsGameObject = GameObject.Find("InputControlsGameObject");
			inputControlsGameObject.GetComponent<InputControls>().runningLeft();
			
			if(inputControlsGameObject.GetComponent<InputControls>().runningLeft())
			{
				
				// Running left: moves against the shot's own right axis, with an upward speed of
				// 5.
				rigidbody.velocity = new Vector3((-1)*(transform.right.x)*shotVelocity, 5, 0);//Velocity moves you in the direction for the shot
			}
			else
			{
				
				// Flipping the X scale mirrors the shot to face right.
				transform.localScale = new Vector3(-X, transform.localScale.y, transform.localScale.z);//Reverse the scale so the shot will spawn on the correct side
				rigidbody.velocity = new Vector3(transform.right.x*shotVelocity,5,0); //Laser shot velocity
				
			}//End if/else
		}//End if
		
	}//End Start
	
	void Update () 
	{
		
	}//End Update
}//End FireDoubleShot
