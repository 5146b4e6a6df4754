using UnityEngine;

/// <summary>
/// Force-driven controller: input adds force each physics step and horizontal speed is clamped
/// afterwards, so momentum carries between frames.
/// </summary>
public class movement : MonoBehaviour
{
	public bool facingRight = true;			// For determining which way the player is currently facing.

	public float moveForce = 365f;			// Amount of force added to move the player left and right.
	public float maxSpeed = 5f;				// The fastest the player can travel in the x axis.
	public float jumpForce = 1000f;			// Amount of force added when the player jumps.
	public Transform groundCheck;			// A position marking where to check if the player is grounded.

	public bool jump = false;					// Condition for whether the player should jump.
	
	private bool grounded = false;			// Whether or not the player is grounded.
	private Animator anim;					// Reference to the player's animator component.
	private Rigidbody2D rb2d;              // Reference to the player's rigidbody 2d.


	void Awake()
	{
		// Setting up references.
		anim = GetComponent<Animator>();
		rb2d = GetComponent<Rigidbody2D>();
	}


	void Update()
	{
		// The player is grounded if a linecast to the groundcheck position hits anything on the ground layer.
		grounded = Physics2D.Linecast(transform.position, groundCheck.position, 1 << LayerMask.NameToLayer("Ground"));
		
		// If the jump button is pressed and the player is grounded then the player should jump.
		if(Input.GetMouseButtonDown(0) && grounded)
			jump = true;
	}
	
	
	/// <summary>
	/// Jump is latched in Update and consumed here, so a click between physics steps is not lost.
	/// </summary>
	void FixedUpdate ()
	{
		// Cache the horizontal input.
		float h = Input.GetAxis("Horizontal");
        
		// The Speed animator parameter is set to the absolute value of the horizontal input.
		anim.SetFloat("Speed", Mathf.Abs(h));
		
		// If the player is changing direction (h has a different sign to velocity.x) or hasn't reached maxSpeed yet...
		if (h * rb2d.velocity.x < maxSpeed)
		// ... add a force to the player.
			rb2d.AddForce(Vector2.right * h * moveForce);
			
		// If the player's horizontal velocity is greater than the maxSpeed...
		if (Mathf.Abs(rb2d.velocity.x) > maxSpeed)
			// ... set the player's velocity to the maxSpeed in the x axis.
			rb2d.velocity = new Vector2(Mathf.Sign(rb2d.velocity.x) * maxSpeed, rb2d.velocity.y);
		
		// If the input is moving the player right and the player is facing left...
		if (h > 0 && !facingRight)
			// ... flip the player.
			Flip();
		// Otherwise if the input is moving the player left and the player is facing right...
		else if (h < 0 && facingRight)
			// ... flip the player.
			Flip();
		
		// If the player should jump...
		if (jump)
		{
			// Set the Jump animator trigger parameter.
			anim.SetTrigger("Jump");
			
			// Add a vertical force to the player.
			rb2d.AddForce(new Vector2(0f, jumpForce));
			
			// Make sure the player can't jump again until the jump conditions from Update are satisfied.
			jump = false;
		}
	}
	
	
	void Flip ()
	{
		// Switch the way the player is labelled as facing.
		facingRight = !facingRight;

		// Multiply the player's x local scale by -1.
		Vector3 theScale = transform.localScale;
		// Negating x scale mirrors the sprite and all child transforms, including groundCheck.
		theScale.x *= -1;
		transform.localScale = theScale;
	}
}
