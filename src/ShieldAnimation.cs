using UnityEngine;

public class ShieldAnimation : MonoBehaviour {
	public float lightRange;
	public float lightRangeAnimationStep;
	public float animationStepCount;
	public bool isShieldPackage;
	public GameManager.ShieldType packageShieldType;
	private GameObject gameManagerObject;
	private bool gotObject;

	/// Begins InvokeRepeating method for shield light range animation.
	/// This basic method simply changes the value of the range for
	/// the light component to create the illusion of a shield.
	/// The process is timed by an animationStepCount so that basic calculations
	/// to change the range (in the opposite direction) may be undertaken until
	/// the current step count is 40. At this point, the animation step resets
	/// to 0. This allows for smooth animation with a range of shield sizes.
	/// Nothing more complicated is needed; the light component does the rest. 

	void Start () {
		if(isShieldPackage){
			light.enabled = true;
			setShieldType (packageShieldType);
		}else{
			light.enabled = false;
		}
	}
	/// <summary>
	/// The manager object is looked up once, on the first frame.
	/// </summary>
	void Update () {
		if(!gotObject){
			gameManagerObject = GameObject.Find ("GameManagerObject");
			gotObject = true;
		}
	}

	public void setShieldType(GameManager.ShieldType shieldType){
		light.enabled = true;
		if(shieldType == GameManager.ShieldType.LowShield){
			light.color = Color.cyan;
		}
		if(shieldType == GameManager.ShieldType.MidShield){
			light.color = Color.green;
		}
		if(shieldType == GameManager.ShieldType.HighShield){
			light.color = Color.magenta;
		}
		// Each call adds another repeating animateShield. Repeated calls on one object stack and
		// speed up the pulse.
		InvokeRepeating ("animateShield", 0.0f, 0.05f);
	}

	private void animateShield(){
		if(GameManager.shieldEnabled || isShieldPackage){
			// The range grows for steps 0–19 and shrinks for 20–39. Step 40 sets the count to −1,
			// which the increment below brings to 0, so each cycle lasts 41 ticks (about 2 s).
			if(animationStepCount < 20){
				lightRange += lightRangeAnimationStep;
				light.range = lightRange; 
			}else if(animationStepCount >= 20 && animationStepCount < 40){
				lightRange -= lightRangeAnimationStep;
				light.range = lightRange;
			}else{
				animationStepCount = -1; 
			}
			
			animationStepCount += 1;
		}else{
			// When the shield is off, the light is hidden but the repeating call keeps running.
			light.enabled = false;
		}
		
		if(GameManager.shieldEnabled && !isShieldPackage){
		
			// Health bands: 1–40 cyan, 41–65 green, above 65 magenta. Health 0 or less leaves the
			// colour unchanged.
			if(GameManager.shieldHealth <= 40 && GameManager.shieldHealth > 0){
				light.color = Color.cyan;
			}
			else if(GameManager.shieldHealth <= 65 && GameManager.shieldHealth > 40){
				light.color = Color.green;
			}
			else if(GameManager.shieldHealth >= 65){
				light.color = Color.magenta;
			}
		}
	}
}
