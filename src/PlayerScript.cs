using UnityEngine;


/// <summary>
/// Velocity-driven controller: horizontal velocity is overwritten every physics step from
/// currentSpeed, speed and sprintModifier, so there is no momentum.
/// </summary>
public class PlayerScript : MonoBehaviour {
	[TooltipAttribute("Empty gameobject below player feet")]
	public Transform groundCheck;

	[TooltipAttribute("Player stamina")]
	public float stamina = 5f;
    
	[TooltipAttribute("Speed of player")]
	public float speed;
	
	//Stores the sprint modifier
	[TooltipAttribute("Stores the sprint modifier")]
	private float sprintModifierStorage;

	[TooltipAttribute("How much faster sprint makes you go")]
	public float sprintModifier;

	private bool sprinting;
	  
	[TooltipAttribute("How high the player can jump")]
	public float m_JumpForce = 400f;

	private float staminaStorage;

	[TooltipAttribute("Time between rolls")]
	public float rollCooldown = 1f;

	private float rollCooldownStorage;

	[TooltipAttribute("Length of grounded hitbox")]
	public float groundedLength = 0.2f;

	[TooltipAttribute("Forward or backward speed (No edit needed)")]
	public int currentSpeed;
	
	[TooltipAttribute("Player rigidbody")]
	public Rigidbody2D r;
	
	[TooltipAttribute("Touching the ground?")]
	public bool grounded;

	[TooltipAttribute("Use the \'ground\' layer")]
	public LayerMask m_WhatIsGround;
	
	[TooltipAttribute("Player animator component")]
	public Animator anim;

	private bool jump;

	public float jumpComboTimerLimit;

	private float jumpComboTimer;

	private bool jumpComboSuccess;

	private bool staminaDrain;

	public bool crouching;

	private bool roll;

	private bool dive;

	public string characterName;









	// Use this for initialization

	void Start () {
		// The configured sprint multiplier is kept here because sprintModifier itself is toggled
		// between it and 1 each frame.
		sprintModifierStorage = sprintModifier;
		//Stops player from spinting on start up of game
		sprintModifier = 1f;
		
		staminaStorage = stamina;

		// Starting the cooldown at its full value lets the first roll or dive happen immediately.
		rollCooldownStorage = rollCooldown;
		
	}
	
	// Update is called once per frame
	void Update () {
		//Stop rolling
		roll = false;

		//Starts as not touching ground
		grounded = false;

		//Stops crouching
		crouching = false;

		//Stops diving
		dive = false;
		//Tests if player character is touching the ground to determine if player can jump
		Collider2D[] c = Physics2D.OverlapBoxAll (groundCheck.position, new Vector2 ( groundedLength,0.2f), 0f, m_WhatIsGround);

		//Check if sprint button is held
		if (Input.GetKey(KeyCode.LeftShift)) {
			//Flags player as sprinting
			sprinting = true;

			//Applies sprint modifier to speed
			sprintModifier = sprintModifierStorage;
		}
		//Otherwise
		else {
			//Flags the player as not sprinting
			sprinting = false;

			//Stops speed being modified
			sprintModifier = 1f;
		}


		//Carry out for every block player is touching
		for (int i=0; i < c.Length; i++) {
			//Checks player is not touching him
			if (c [i].gameObject != gameObject) {
				//Flags player as touching ground
				grounded = true;
			}
		}

		//If crouch button held and player is grounded
		if (Input.GetKey (KeyCode.S) && grounded) {
			//Stop moving
			currentSpeed = 0;
			//Player is crouching
			crouching = true;
		}
		else {
			//Player is not crouching
			crouching = false;
		}


		//If a held
		if (Input.GetKey (KeyCode.A)) {



			//If the player is not crouching
			if(!crouching) {
				//Sets current speed to be moving backwards
				currentSpeed = -1;
			}

			//If the player is crouching
			else {
				


				//if cooldown on crouch roll is over and player is crouching
				if(rollCooldown >= rollCooldownStorage){
					//If player is not sprinting
					if (!sprinting) {
						//Change flag to roll
						roll = true;
					}
					//Otherwise
					else{
						// Clearing grounded keeps the cooldown from resetting below and makes the
						// animator switch to its airborne state this frame.
						grounded = false;
						dive = true;
					}

					
				}

				// Movement only follows the roll while the "<characterName>_crouch_roll" state is
				// playing; otherwise crouching holds speed at 0.
				//Test if character animation is playing rolling
				if(anim.GetCurrentAnimatorStateInfo(0).IsName(characterName + "_crouch_roll")){
					//Sets current speed to be moving backwards
					currentSpeed = -1;
				}
			}


			//Flips character sprite
			GetComponent<SpriteRenderer> ().flipX = true;
		} else if (Input.GetKey (KeyCode.D)) {


			
			// Same roll and dive rules as the A branch, mirrored to move right.
			if(!crouching) {
				currentSpeed = 1;
			}
			else{





				//if cooldown on crouch roll is over and player is crouching
				if(rollCooldown >= rollCooldownStorage){
					//If player is not sprinting
					if (!sprinting) {
						//Change flag to roll
						roll = true;
					}
					//Otherwise
					else{
						grounded = false;
						dive = true;
					}

					
				}
				

				
				
				//Test if character animation is playing rolling
				if(anim.GetCurrentAnimatorStateInfo(0).IsName(characterName + "_crouch_roll")){
					//Sets current speed to be moving forwards
					currentSpeed = 1;
				}
			}



			

			//Returns character sprite back to normal
			GetComponent<SpriteRenderer> ().flipX = false;
		} else {
			// No horizontal key held stops the player instantly, since FixedUpdate sets velocity
			// rather than adding force.
			currentSpeed = 0;
		}





		//If player is grounded and rolling or diving
		if (grounded && (roll || dive)) {
			//reset cooldown
			rollCooldown = 0;
		}

		//Otherwise add to cooldown time
		else {
			//Add time to cooldown
			rollCooldown += Time.deltaTime;
		}







		//When space is pressed
		if (grounded && Input.GetKeyDown(KeyCode.Space)) {
			//Flags player as not grounded
			grounded = false;

			//Flags player to jump
			jump = true;
		}

		// Runs after all flags are settled so the animator sees this frame's final grounded, roll
		// and dive values.
		animationController ();

	}




	/// <summary>
	/// Flags are set in Update and read here; roll and dive are cleared at the start of every
	/// Update, so a dive is seen only if a physics step runs before the next Update.
	/// </summary>
	void FixedUpdate(){
		//Jump

		if (jump) {
			// Jump force is applied once per press and the flag cleared, so holding the key does
			// not keep adding lift.
			r.AddForce (new Vector2 (0f, m_JumpForce));

			jump = false;
		}

		
		// Dive adds the same upward force as a jump, once, like the jump above.
		if (dive) {
			r.AddForce (new Vector2 (0f, m_JumpForce));

			dive = false;
		}

		//Moving left or right
		r.velocity = new Vector2 (currentSpeed * speed * sprintModifier, r.velocity.y);
	}


	/// <summary>
	/// Triggers roll and dive, then sets exactly one of running, crouching or idle while grounded;
	/// while airborne those three keep their last values.
	/// </summary>
	public void animationController(){
		//Changes animation to show player rolling
		if (roll) {
			//Sets trigger for animation
			anim.SetTrigger ("roll");
		}



		//Change to diving animation
		if (dive) {
			//Sets trigger for animation
			anim.SetTrigger ("dive");
		}


		//If touching the ground
		if (grounded) {
			//Sets the bool in animator
			anim.SetBool ("grounded", true);

			//If the player is running
			if (currentSpeed != 0 && !crouching ) {
				// Running needs movement without crouch; a roll can give nonzero speed while
				// crouching, which still shows as crouching.
				anim.SetBool ("running", true);
				anim.SetBool ("idle", false);
				anim.SetBool ("crouching", false);
			}
			//If the player crouching
			else if (crouching) {
				anim.SetBool ("running", false);
				anim.SetBool ("crouching", true);
				anim.SetBool ("idle", false);
			}
			
			//Otherwise play idle
			else {
				anim.SetBool ("idle", true);
				anim.SetBool ("running", false);
				anim.SetBool ("crouching", false);
			}
			
		}
		//Otherwise make sure it doesnt play
		else {

			//Sets the bool for grounded to false
			anim.SetBool ("grounded",false);
		}
	}
	
	//Draws the box around the players feet hitbox for bug fixing
	void OnDrawGizmosSelected(){
		Gizmos.color = Color.yellow;
		// Same box size as the OverlapBoxAll check in Update; keep both in step when editing
		// groundedLength or the 0.2 height.
		Gizmos.DrawWireCube (groundCheck.position, new Vector3(groundedLength,0.2f,0f));
	}
}
