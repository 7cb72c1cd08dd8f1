/*
 * A bubble that grows in, drifts, and then bursts into fragments. Update moves through three
 * phases in order: appearing for one second, idle until it is touched or lifeDuration runs out,
 * then popped. Burst hides the bubble and its fish, plays one of four sounds, and scatters the
 * poppedBubbles fragments. Each fragment drifts and expires on its own, and the bubble destroys
 * itself once none is active. Only a burst by the player updates Game's popped count and position
 * and spawns hitVFX. Nothing moves while the game is paused.
 */
using UnityEngine;

public class Bubble : GameplayEntity
{ 
	public GameObject[] poppedBubbles;
	public bool isPopped = false;
	public GameObject fish;
	
	/// <summary>
	/// This array and bubbleLifeTime run parallel to poppedBubbles, are indexed the same way, and
	/// are sized in Start.
	/// </summary>
	private Vector3[] bubbleVelocity;
	private float[] bubbleLifeTime;
	
	public GameObject hitVFX;

	public float lifeDuration = 5.0f;
	
	private float lifetimeTimer = 0;
	
	private Vector3 velocity;
	
	private bool isAppearing = true;
	

	// Use this for initialization
	void Start () 
	{
		foreach( GameObject go in poppedBubbles )
		{
			go.SetActiveRecursively( false );
		}
		GetComponent<RotationAnimation>().velocity = Random.Range(-20.0f, 20.0f);
		bubbleVelocity = new Vector3[poppedBubbles.Length];
		bubbleLifeTime = new float[poppedBubbles.Length];
		
		float VELOCITY = 50;
		// Each axis is drawn from -50 to 50, and z stays zero. Update writes this to
		// rigidbody.velocity on every unpaused frame, so physics cannot change the drift.
		velocity = new Vector3( Random.Range (-VELOCITY,VELOCITY), Random.Range (-VELOCITY,VELOCITY), 0 );
		
		// The scale starts at zero so the appearing phase grows the bubble from nothing.
		transform.localScale = Vector3.zero;
	}
	
	public void Burst( bool byPlayer )
	{
		GetComponent<RotationAnimation>().enabled = false;
		gameObject.renderer.enabled = false;
		fish.gameObject.active = false;
		
		// play popped bubble sound
		
		isPopped = true;
		
		switch( Random.Range (0,4) )
		{
		case 0:
			GameAudio.PlaySound( GameAudio.instance.bubble1 );
			break;
		case 1:
			GameAudio.PlaySound( GameAudio.instance.bubble2 );
			break;
		case 2:
			GameAudio.PlaySound( GameAudio.instance.bubble3 );
			break;
		case 3:
			GameAudio.PlaySound( GameAudio.instance.bubble4 );
			break;
		}
		
		int i = 0;
		foreach( GameObject go in poppedBubbles )
		{
			go.SetActiveRecursively( true );
			// Each fragment lands within 50 units of the bubble's centre on x and y, with a random
			// roll.
			go.transform.position = gameObject.transform.position + new Vector3( Random.Range(-50.0f, 50.0f), Random.Range(-50.0f, 50.0f), 0.0f );
			go.transform.rotation = Quaternion.Euler( new Vector3(0,0, Random.Range(0.0f, 360.0f) ) );
			bubbleVelocity[i] = new Vector3( Random.Range(-20.0f, 20.0f), Random.Range(-20.0f, 20.0f), 0.0f );
			// Each fragment lives for 1 to 5 seconds.
			bubbleLifeTime[i] = Random.Range(1.0f, 5.0f);
			++i;
		}
		
		if(byPlayer)
		{
			Game.instance.poppedBubbledCount++;
			Game.instance.lastPoppedBubblePos = this.transform.position;
			
			
			
			GameObject newEffect = (GameObject)Instantiate( hitVFX );
			newEffect.transform.position = this.transform.position;
			

		}
	}
	
	// Update is called once per frame
	void Update () 
	{	
		if( !Game.IsPaused() )
		{
			rigidbody.velocity = velocity;

			if(isAppearing)
			{
				float lifetime = 1.0f;
				lifetimeTimer += Time.smoothDeltaTime;
				// The ratio lifetimeTimer / lifetime climbs from 0 past 1 over about one second.
				transform.localScale = Vector3.one * GameMaths.SmoothStep(lifetimeTimer / lifetime);
				if(lifetimeTimer > lifetime)
				{
					isAppearing = false;
					// The timer is reset so that the same field can count lifeDuration in the idle
					// phase.
					lifetimeTimer = 0;
				}	
			}
			
			else if( isPopped )
			{
				// The drift loses 10% per frame, so it depends on the frame rate. A speed of 50
				// falls to about 17.4 after 10 frames. Each fragment adds this shared drift to its
				// own velocity.
				velocity = velocity * 0.9f;
	
				bool allBubblesEnded = true;
				
				int i = 0;
				foreach( GameObject go in poppedBubbles )
				{
					if( go.active )
					{	
						allBubblesEnded = false;
						bubbleLifeTime[i] -= Time.smoothDeltaTime;
						go.transform.position += bubbleVelocity[i] * Time.smoothDeltaTime;
						go.transform.position += velocity * Time.smoothDeltaTime;
						
						
						
						if( bubbleLifeTime[i] < 0 )
						{
							go.SetActiveRecursively( false );
						}
					}
					++i;
				}
				
				// The flag is read before any deactivation this frame is seen, so destruction
				// comes one frame after the last fragment expires. With no fragments at all, it
				// comes on the first popped frame.
				if( allBubblesEnded )
				{
					Destroy( gameObject );
				}
			}

			else
			{
				// Touches are tested only in the idle phase, so bubbles that are still appearing
				// or already popped cannot be tapped.
				if( InputManager.Instance.IsTouchDown() )
				{
					// if colliding with input point
					if( GameMaths.IsGameObjectTouched(InputManager.Instance.GetTouchPosition(-100.0f), gameObject ) )
					{
						// effect of touching bubble, burst early
						Burst( true );
					}
				}
				lifetimeTimer += Time.smoothDeltaTime;
				// With the default value of 5, an untouched bubble bursts about 6 seconds after
				// Start. Burst sets isPopped, so this runs only once.
				if( lifetimeTimer > lifeDuration ) {
				    Burst(false);
				}
			}
		}
	}
}
