using UnityEngine;

public class FireTripleShot : MonoBehaviour {
	
	public float shotVelocity;
	private float X;
	private GameObject inputControlsGameObject;
	
	void Start () 
	{
		GameObject gameManagerObject = GameObject.Find("GameManagerObject");
		// Runs only with the triple shot active; its upward speed of 10 separates it from the
		// double shot's 5.
		if(gameManagerObject.GetComponent<GameManager>().isTripleShotEnabled())
		{
			X = transform.localScale.x;
			
			inputControlsGameObject = GameObject.Find("InputControlsGameObject");
			
			if(inputControlsGameObject.GetComponent<InputControls>().runningLeft())
			{
				
				// Moves left along the negated right axis, rising at 10.
				rigidbody.velocity = new Vector3((-1)*(transform.right.x)*shotVelocity, 10, 0);//Velocity moves you in the direction for the shot
			}
			else
			{

				transform.localScale = new Vector3(-X, transform.localScale.y, transform.localScale.z);//Reverse the scale so the shot will spawn on the correct side
				rigidbody.velocity = new Vector3(transform.right.x*shotVelocity,10,0); //Laser shot velocity

			}//End if/else
		}//End if
		
	}//End Start
	
	void Update () 
	{
		
	}//End Update
}//End FireTripleShot
