/*
 * Moves the player ship each physics step from touch and axis input, except while a known level is
 * paused or starting. LateUpdate then clamps the position, and the vertical speed is fed to the
 * animator. The level reference arrives through the new-level event, and the control scheme comes
 * from saved prefs and a change event. Touching colliders tagged Enemy or Obstacle deals one
 * damage through IDamageable.
 */
using UnityEngine;

public class Controls : MonoBehaviour 
{
	private Level level;
	private Vector3 startingPos;
	private Vector3 previousPos;
	private Animator animator;

	float player_Speed = 8f;
	float moveThreshold = 0.1f;
	
	public enum Type
	{
		Absolute,
		Relative,	
	}
	
	public Type controlType;
	
	void OnEnable () 
	{
		LevelEvents.OnNewLevelCreate += GetLevel;
	
		EventManager.OnControlsChange += ChangeControls;
		controlType = PrefsManager.Control;
	}
	
	void OnDisable()
	{
		LevelEvents.OnNewLevelCreate -= GetLevel;
		EventManager.OnControlsChange -= ChangeControls;
	}
	
	void ChangeControls(Type newType)
	{
		controlType = newType;
	}
	
	void GetLevel(Level level)
	{
		this.level = level;
	}

	void Start () 
	{
		startingPos = Vector3.zero;
		previousPos = Vector3.zero;

		animator = GetComponent<Animator>();
	}

	void FixedUpdate () 
	{
		// Until a level has been announced, movement runs without any state check.
		if(level != null)
		{
			if(level.State != Level.LevelStates.pause && level.State != Level.LevelStates.start)
			Movement_Control();
		}		
		else if(level == null)
		{
			Movement_Control();
		}
		
		// Speed is the vertical distance since the previous step divided by deltaTime; for
		// example, 0.16 units over 0.02 s gives 8.
		animator.SetFloat("Speed", (transform.position.y - previousPos.y) / Time.deltaTime);
		previousPos = transform.position;
	}
	
	void PositionClamp()
	{
		// This bounds x to [-5, 5] and y to [-3, 3] and forces z to 0. It runs in LateUpdate so it
		// also catches moves made in the same frame.
		transform.position = new Vector3(Mathf.Clamp(transform.position.x, -5f, 5f), Mathf.Clamp(transform.position.y, -3, 3f), 0f);
	}
	
	void Movement_Control()
	{
		if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
		{
			Vector3 pointerLocation = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
		
			if(controlType == Type.Absolute)
			{
				// In absolute mode the ship steers toward a point one unit right of the finger,
				// moving at most player_Speed × deltaTime per step.
				transform.position = Vector2.MoveTowards(transform.position, 
				                                         pointerLocation + Vector3.right, Time.deltaTime * player_Speed);
			}
		
	
			if(controlType == Type.Relative)
			{
				if(Input.GetMouseButtonDown(0))
				{
					startingPos = pointerLocation;
				}
				if(Input.GetMouseButtonUp(0))
				{
					startingPos = Vector3.zero;	
				}
			
				// Relative mode adds ten times the finger's world movement since the last step.
				// Setting startingPos to the pointer afterwards makes each step use only the
				// newest movement.
				Vector3 currentPlayerPos = transform.position + (pointerLocation - startingPos) * 10;
				
				// The target is clamped in viewport space, so it stays within the given fractions
				// of the screen.
				currentPlayerPos = Camera.main.WorldToViewportPoint(currentPlayerPos);
				currentPlayerPos.x = Mathf.Clamp(currentPlayerPos.x, 0.02f, 0.95f);
				currentPlayerPos.y = Mathf.Clamp(currentPlayerPos.y, 0.05f, 0.95f);
				currentPlayerPos = Camera.main.ViewportToWorldPoint(currentPlayerPos);
				
				
				transform.position = Vector2.MoveTowards(transform.position, currentPlayerPos, Time.deltaTime * player_Speed);
				
				startingPos = pointerLocation;
			}
		}

		
		// Axis input is applied on every call, whether or not a touch moved the ship.
		Vector3 moveVector = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0f);
		transform.position += moveVector * player_Speed * Time.deltaTime;
	}
	
	void JoystickInput()
	{	
		Vector3 moveVector = new Vector3(UnityStandardAssets 
		                                 .CrossPlatformInput.CrossPlatformInputManager.GetAxis("HorizontalMove"), 
		                                 UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("VerticalMove"), 0f);

		Debug.Log(moveVector);
		// This is a dead zone: values strictly inside ±0.1 become 0, so 0.05 is dropped and 0.1 is
		// kept.
		if(moveVector.x > -moveThreshold && moveVector.x < moveThreshold)
		{
			moveVector.x = 0;
		}
		if(moveVector.y > -moveThreshold && moveVector.y < moveThreshold)
		{
			moveVector.y = 0;
		}
		
		transform.position += moveVector * player_Speed * Time.deltaTime;
	}
	
	void LateUpdate () 
	{
		PositionClamp();
	}
	
	void OnTriggerEnter2D(Collider2D collider)
	{
		if(collider.tag == "Enemy")
		{
			GetComponent<IDamageable>().ReceiveDamage(1);
		}
		
		if(collider.tag == "Obstacle")
		{
			GetComponent<IDamageable>().ReceiveDamage(1);
		}
	}
}
