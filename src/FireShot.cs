using UnityEngine;

public class FireShot : MonoBehaviour 
{
	
	public float shotVelocity;
	public float X;
	private GameObject inputControlsGameObject;
	
	/// <summary>
	/// Moving left needs any shot power-up active; moving right always launches with no check.
	/// </summary>
	void Start () 
	{
		X = transform.localScale.x;
		
		inputControlsGameObject = GameObject.Find("InputControlsGameObject");
		
		if(inputControlsGameObject.GetComponent<InputControls>().runningLeft()) //If the player is running left
		{

			GameObject gameManagerObject = GameObject.Find("GameManagerObject");
			
			if(gameManagerObject.GetComponent<GameManager>().isSingleShotEnabled() ||gameManagerObject.GetComponent<GameManager>().isDoubleShotEnabled() ||gameManagerObject.GetComponent<GameManager>().isTripleShotEnabled())//if basic laser is enabled
			{
				// Negated right axis sends the shot left with no vertical speed.
				rigidbody.velocity = new Vector3((-1)*(transform.right.x)*shotVelocity, 0, 0);//Velocity moves you in the direction for the shot
			}//End if
			
		}
		else
		{
			// Mirrors the sprite so it faces right before moving along its right axis.
			transform.localScale = new Vector3(-X, transform.localScale.y, transform.localScale.z);//Reverse the scale so the shot will spawn on the correct side
			rigidbody.velocity = new Vector3(transform.right.x*shotVelocity,0,0); //Laser shot velocity	
		}//End if/else
		
	}//End Start
}//End FireShot
