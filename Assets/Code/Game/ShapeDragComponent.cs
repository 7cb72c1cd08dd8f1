using UnityEngine;
using System.Collections;

public class ShapeDragComponent : GameplayEntity
{
	private Transform mTransform = null;
	private SpawnPoint mSpawnPoint = null;
	
	private float mMovementLimit = 25.0f;
	private float mCollidingMovementLimit = 3.0f;
	private float mMovementLimitSquared;
	private float mMass;
	
	private int mShapeCollisionCount = 0;
	private int mCollisionCount = 0;
	private int mGoldenCollisionCount = 0;

    private bool mDragEnabled = true;
	
	private bool mIsBeingDragged = false;
	private bool mSplashSoundPlayed = false;
	private bool mIsFalling = false;
	
	private float mApplyOffsetTimer = 0.0f;
	private float mApplyOffsetDuration = 6.0f;

    private Vector3 mDragTouchOffset = new Vector3(0.0f, 0.0f, 0.0f);
    private Vector3 mDragStartPosition = new Vector3(0.0f, 0.0f, 0.0f);
	
	private static float sDragOffset = -150.0f;
	
	private static int sShapePhysicsLayer = 10;
	private static int sSelectedShapePhysicsLayer = 12;
	private static int sSpawnPointPhysicsLayer = 18;
	
	private float mDefaultRotation;
	private float mSetToDefaultRotationTimer = 0.0f;
	private int mTapCount = 0;
	
	private bool mbWasRandomShape = false;
	private bool mbIsInWater = false;
	
	private float mAngularVelocity;
	private float mVelocity;
	
	private bool mHasBeenDragged = false;
	
	private System.Collections.ArrayList mWingList = new System.Collections.ArrayList();
	
	private bool mIsGoldenShape = false;
	
	private float mReorientateDelay = 0.5f;
	
	private float mReorientateDuration = 2.0f;
	
	private float mReorientateTimer = 0.0f;
	
	private PhysicMaterial mPhysicsMaterial = null;
	
	private GameObject mParachuteOverlay = null;
	
	private System.Collections.ArrayList mContactingShapes = new System.Collections.ArrayList();
	
	private static float sNextContactSoundTime = 0.0f;
	
	bool isAnvil;
				
	// Method: start
	// Description:
	// Called when the component becomes active.
	// Returns: None
	public void Start()
	{
		mTransform = transform;
		mMass = this.rigidbody.mass;
		mMovementLimitSquared = mMovementLimit * mMovementLimit;
		mSplashSoundPlayed = false;
		
		mPhysicsMaterial = GetPhysicsMaterial( gameObject );
		
		FindWings( gameObject );
		
		InitialiseGoldenPackSettings();

        Transform overlayTransform = base.transform.Find("Parachute");
		if( overlayTransform != null )
		{
			mParachuteOverlay = overlayTransform.gameObject;
			mParachuteOverlay.renderer.enabled = true;
		}
	}
	
	// Method: InitialiseGoldenPackSettings
	// Description:
	// Flags gold shapes and anvils. These freeze in place while resting on something and are not being dragged.
	// Returns: None
	private void InitialiseGoldenPackSettings()
	{
		mIsGoldenShape = false;
		
        // Is this a golden pack shape?
        isAnvil = name.Contains("Anvil");
		if( name.Contains("Gold") || isAnvil )
		{
			mIsGoldenShape = true;
		}
	}
	
	// Method: IsGoldOrAnvil
	// Description:
	//	Returns true if the shape is either a gold or anvil
	// Returns: bool
    public bool IsGoldOrAnvil()
    {
    	return mIsGoldenShape;
    }
	
	// Method: Update
	// Description:
	// Called once per frame.
	// Returns: None
	void Update()
	{
		if( !Game.IsPaused() )
		{
			if( Game.instance.bubbleCount == 0 )
			{
				if( InputManager.Instance.IsTouchDown() )
				{
					if( GameMaths.IsInputColliding( InputManager.Instance.GetTouchPosition(0.0f), gameObject ) )
					{
						OnStartDrag();
					}
				}
				else
				if( mIsBeingDragged && InputManager.Instance.IsTouchUp() )
				{
					OnEndDrag();
				}
				
				if( !mSplashSoundPlayed )
				{
					if( transform.position.y < -400.0f )
					{
						mSplashSoundPlayed = true;
						
						GameAudio.PlaySound( GameAudio.instance.splash );
					}
				}
			}
			
			mAngularVelocity = this.rigidbody.angularVelocity.magnitude;
			mVelocity = this.rigidbody.velocity.magnitude;
			
			UpdateAnimations();
			UpdateFalling();
		}
		mSetToDefaultRotationTimer += Time.smoothDeltaTime;
		
		if( mCollisionCount == 0 )
		{
			mApplyOffsetTimer += Time.smoothDeltaTime;
		}
		
		if(!isAnvil && mIsGoldenShape)
        {
			if( mIsGoldenShape && !IsBeingDragged() && mGoldenCollisionCount > 0 )
			{
				Freeze();
			}
			else if( mIsGoldenShape && !IsBeingDragged() && mGoldenCollisionCount == 0 )
			{
				UnFreeze();
			}
        }
		else if(isAnvil)
		{
			// is spawn point below?
			
			bool spawnPointBelow = false;
			
			foreach(GameObject contactingShape in mContactingShapes)
			{	
				// check direction is pointing to
				if(contactingShape.gameObject.transform.position.y < transform.position.y)	{
					spawnPointBelow = true;
					break;
				}
			}
			
			// and angle is within 10 degrees
			spawnPointBelow = spawnPointBelow && Vector3.Angle(transform.up, Vector3.up) < 10.0f;
			
			if( !IsBeingDragged() && mGoldenCollisionCount > 0 && spawnPointBelow)
			{
				Freeze();
			}
			else if( !IsBeingDragged() )
			{
				if(	mGoldenCollisionCount == 0 || !spawnPointBelow )
				{
					UnFreeze();
				}
			}
		}
	}
	
	// Method: UpdateAnimations
	// Description:
	// Play or stop wing flapping animations
	// Returns: None
	private void UpdateAnimations()
	{
		if( !IsOnSpawnPoint() )
		{
			if(mAngularVelocity > 0.3f || mVelocity > 100.0f )
			{
				if( !IsBeingDragged() )
				{
					StartFlappingWings();
				}
			}
			else
			{
				if( !IsBeingDragged() )
				{
					StopFlappingWings();
				}
			}
		}
		else
		{
			StopFlappingWings();
		}
	}
	
	// Method: GetPhysicsMaterial
	// Description:
	// Find a physics material that this object has
	// Returns: PhysicMaterial
	private PhysicMaterial GetPhysicsMaterial( GameObject inGameObject )
	{
		if( inGameObject.collider != null )
        {
            if( inGameObject.collider.material != null )
            {
                return inGameObject.collider.material;
            }
            else
            {
                return inGameObject.collider.sharedMaterial;
            }
        }
		
		foreach (Transform child in inGameObject.transform)
      	{
			PhysicMaterial tMaterial = GetPhysicsMaterial( child.gameObject );
			if( tMaterial != null )
			{
				return tMaterial;
			}
      	}
		
		return null;
	}
	
	// Method: SetPhysicsMaterial
	// Description:
	// Set physics material of all colliders on this object.
	// Returns: None
	private void SetPhysicsMaterial( GameObject inGameObject, PhysicMaterial inMaterial )
	{	
		if(inGameObject.collider)
		{
			inGameObject.collider.material = inMaterial;
		}
		
		foreach (Transform child in inGameObject.transform)
      	{
			SetPhysicsMaterial( child.gameObject, inMaterial );
      	}
	}
	
	// Method: Freeze
	// Description:
	// Freezes the shape.
	// Returns: None
	public void Freeze()
	{
		this.rigidbody.isKinematic = true;
		this.rigidbody.useGravity = false;
	}
	
	// Method: UnFreeze
	// Description:
	// Unfreezes the shape if it was frozen.
	// Returns: None
	public void UnFreeze()
	{
		this.rigidbody.isKinematic = false;
		this.rigidbody.useGravity = true;
		this.rigidbody.freezeRotation = false;
		this.rigidbody.constraints |= RigidbodyConstraints.FreezePositionZ | 
										RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY ;
	}
	
	// Method: FixedUpdate
	// Description:
	// Called at a constant rate.
	// Returns: None
	void FixedUpdate()
	{
		UpdateDragging();
	}

    // Method: UpdateDragging
	// Description:
	// Updates the shapes position if it is being dragged.
	// Returns: None
	private void UpdateDragging()
	{
			if( mIsBeingDragged )
			{
					UpdateOrientation();
					
					if( !this.rigidbody.isKinematic )
					{
						this.rigidbody.velocity = Vector3.zero;
						this.rigidbody.angularVelocity = Vector3.zero;
					}
					
					Vector3 inputPos = InputManager.Instance.GetWorldTouchPosition( transform.position.z );
					
					// Apply offset over time when first selected from the spawn area
					if( mHasBeenDragged )
					{
						inputPos = ApplyTimedOffset( inputPos );
					}
					
					// Apply general offset change
					inputPos += mDragTouchOffset;
					
					Vector3 translation = inputPos - mTransform.position;
					translation.z = 0;
					
					// Limit movement speed.
					// If the object is colliding with another, then limit it again.
					if( mCollisionCount > 0 && translation.magnitude > mCollidingMovementLimit )
	                {
						translation = translation.normalized * mCollidingMovementLimit;
	                }
					else if( translation.sqrMagnitude > mMovementLimitSquared )
	                {
						translation = translation.normalized * mMovementLimit;
	                }
					
					if( !this.rigidbody.isKinematic )
					{
						this.rigidbody.velocity = translation * ( 1.0f / Time.fixedDeltaTime );
					}
					
					InputRing.instance.SetPosition( transform.position );
			}
	}

    // Method: UpdateOrientation
	// Description:
	// Handles the timed reorientation of a draged shape. When the user first drags a shape, its yaw gets reset to the values that were set for the shape. This is so that a shape can never be dragged with its wings in the wrong direction.
	// This function slowly interpolates the rotation of the shape back to its default state, ensuring a smooth transition.
	// Returns: None
	private void UpdateOrientation()
	{
		mReorientateTimer += Time.smoothDeltaTime;
		
		if( mReorientateTimer > mReorientateDelay )
		{
			float t = Mathf.Clamp( ( mReorientateTimer - mReorientateDelay ) / mReorientateDuration , 0.0f, 1.0f );
				
			// Interpolate values to default!
			transform.rotation = Quaternion.Lerp( transform.rotation, Quaternion.Euler( 0,0,mDefaultRotation ), t );

		}
	}
	
    // Method: ApplyDragOffset
	// Description:
	// Ensures that the shape is not obscured by the users finger while dragging it. The closer the shape gets to the top of the screen, the less offset is applied.
	// Returns: Vector3
    private Vector3 ApplyDragOffset( Vector3 inInputWorldPosition )
	{
		// Calculate offset;
		Vector3 inputPosition = InputManager.Instance.GetWorldTouchPosition( transform.position.z );
		
		float yStart = Game.instance.highestShapeHeight + 150.0f;

		float offsetHeight = Mathf.Max( inputPosition.y - yStart, 0.0f );
		float maxHeight = Mathf.Max( mDragStartPosition.y - yStart, 0.0f );
		float offsetFalloffStrength = 1.0f - Mathf.Clamp( offsetHeight / maxHeight, 0.0f, 1.0f );

		float finalOffset = Mathf.Lerp( 0.0f, sDragOffset, offsetFalloffStrength );

		inInputWorldPosition.y += finalOffset;
		
		return inInputWorldPosition;
	}
	
	// Method: ApplyTimedOffset
	// Description:
	// When the shape is first dragged it will gradually pop out from underneath the users finger.
	// Returns: Vector3
	private Vector3 ApplyTimedOffset( Vector3 inInputWorldPosition )
	{
		mApplyOffsetTimer += Time.smoothDeltaTime;
		
		float t = mApplyOffsetTimer / mApplyOffsetDuration;
		
		t = GameMaths.SmoothStep( Mathf.Clamp( t, 0.0f, 1.0f ) ); // Call gamemaths
		
		float offset = Mathf.Lerp( 0.0f, sDragOffset, t );
		inInputWorldPosition.y += offset;
		
		return inInputWorldPosition;
	}
	
	// Method: OnSelectionFromSpawnPoint
	// Description:
	// Takes the shape off the spawn point and tells the user to drag it.
	// Returns: None
	public void OnSelectionFromSpawnPoint()
	{
		// Tell the spawn point that this shape is leaving
		if( mSpawnPoint != null )
		{
			mSpawnPoint.SetCurrentShape( null );
			SetSpawnPoint( null );
		}
		
		OnStartDrag();
	}
	
	// Method: UpdateFalling
	// Description:
	// Detect if falling too.
	// Returns: None
	private void UpdateFalling()
	{
		mIsFalling = false;
		
		if( mIsBeingDragged == false && IsOnSpawnPoint() == false && mVelocity > 100.0f )
		{
			// Is the shape going in the same direction as the velocity vector?
			if(Mathf.Abs(Vector3.Angle( rigidbody.velocity, Vector3.down )) < 45.0f)
			{
				mIsFalling = true;
			}
		}
	}
	
	// Method: IsFalling
	// Description:
	// Returns true if the shape is falling.
	// Returns: None
	public bool IsFalling()
	{
		return mIsFalling;
	}
	
	// Method: OnStartDrag
	// Description:
	// Called when a point has touched the object.
	// Returns: None
	private void OnStartDrag()
	{
        if (mIsBeingDragged == false && mDragEnabled && mSpawnPoint == null)
		{
			if( mSetToDefaultRotationTimer < 0.5f )
			{
				mTapCount++;
				if( mTapCount >= 2 )
				{
					// Restore its "upright" direction
					SetToDefaultRotation();
					mTapCount = 0;
				}
			}
			else
			{
				mTapCount = 0;

				GameAudio.PlaySound(GameAudio.instance.penguinContact);
			}
			
			if(mIsGoldenShape )
			{
				UnFreeze();
			}
			
			mIsBeingDragged = true;
			mMass = this.rigidbody.mass;
			this.rigidbody.useGravity = false;
			this.rigidbody.mass = 0.5f;
			
			mApplyOffsetTimer = 0.0f;
			
			Vector3 touchPosition = InputManager.Instance.GetWorldTouchPosition( transform.position.z );
			
			mDragTouchOffset = transform.position - touchPosition;
			
			mDragStartPosition = touchPosition;
			
			SetPhysicsMaterial( gameObject, Game.instance.shapeDragPhysicsMaterial );
			StartFlappingWings();

            if (mHasBeenDragged)
            {
                InputRing.instance.Appear();
            }
			else
			{
                InputRing.instance.Expand();
			}
			
			SetShapeLayer( gameObject, sSelectedShapePhysicsLayer );
		}
	}
	
	// Method: OnEndDrag
	// Description:
	// Called when a user stops touching the object.
	// Returns: None
	private void OnEndDrag()
	{
		mIsBeingDragged = false;
		
		if( !this.rigidbody.isKinematic )
		{
			this.rigidbody.useGravity = true;	
			this.rigidbody.freezeRotation = false;
			this.rigidbody.constraints |= (RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY);
			this.rigidbody.mass = mMass;
			this.rigidbody.velocity = Vector3.zero;
			this.rigidbody.angularVelocity = Vector3.zero;
			mSetToDefaultRotationTimer = 0.0f;
			
			// Stop the drop off screen ability of shape
			if( mHasBeenDragged == false )
			{
				Game.instance.DisableCameraUpMovementInFreeMode();
			}
			
			mHasBeenDragged = true;
			
			SetPhysicsMaterial( gameObject, mPhysicsMaterial );
			StopFlappingWings();
			
			InputRing.instance.Shrink();
			
			SetShapeLayer( gameObject, sShapePhysicsLayer );
		}
	}
	
	// Method: SetShapeLayer
	// Description:
	// Sets the layer ID of all the physics shapes.
	// Returns: None
	private void SetShapeLayer( GameObject inGameObject, int inLayerID )
	{
		inGameObject.layer = inLayerID;
		
		foreach (Transform child in inGameObject.transform)
      	{
			SetShapeLayer( child.gameObject, inLayerID );
      	}
	}
	
	// Method: IsCollidingWithAnotherShape
	// Description:
	// Returns true if the object is colliding with a different shape.
	// Returns: bool
	public bool IsCollidingWithAnotherShape()
	{
		return mShapeCollisionCount > 0;
	}

    // Method: IsBeingDragged
	// Description:
	// Returns true if the shape is being draged by the user.
	// Returns: bool
	public bool IsBeingDragged()
	{
		return mIsBeingDragged;
	}
	
	// Method: GetCollisionCount
	// Description:
	//	Returns the colliding count of the shape.
	// Returns: int
    public int GetCollisionCount()
    {
    	// Return a fake collision count if it is a frozen golden pack object.
    	return mIsGoldenShape && !IsBeingDragged() && rigidbody.isKinematic ? 1 : mCollisionCount;
    }
	
	// Method: PlayContactSound
	// Description:
	//	Ensure that the contact sound isn't played too frequently.
	// Returns: None
	private static void PlayContactSound()
	{
		if( Time.time > sNextContactSoundTime )
		{
			GameAudio.PlaySound( GameAudio.instance.penguinContact );
			
			sNextContactSoundTime = Time.time + 0.2f;
		}
	}
	
	// Method: OnCollisionEnter
	// Description:
	// Called when another object collides with this one.
	// Returns: None
	void OnCollisionEnter( Collision inCollision )
	{
        if (inCollision.relativeVelocity.magnitude > 50.0f )
		{
			PlayContactSound();
			
			// Spawn Effect
			if( inCollision.contacts.Length > 0 )
			{
				GameObject newEffect = (GameObject)Instantiate( Game.instance.hitVFX );
				
				Vector3 pos = inCollision.contacts[Random.Range( 0, inCollision.contacts.Length )].point;
				
				pos.z = transform.position.z;
				newEffect.transform.position = pos;
			}
		}
        
		if( IsDraggableObject( inCollision.gameObject ) )
		{
			mShapeCollisionCount++;
		}
		
		mCollisionCount++;
		mGoldenCollisionCount++;
		
		mContactingShapes.Add(inCollision.gameObject);

		if( inCollision.gameObject.GetComponent<BoxingGlove>() != null ||
			inCollision.gameObject.transform.parent != null &&  inCollision.gameObject.transform.parent.GetComponent<BoxingGlove>() != null )
		{
			mGoldenCollisionCount--;
			mContactingShapes.Remove(inCollision.gameObject);
		}
		
				
	}
	
	// Method: OnCollisionStay
	// Description:
	// Called when collision is being touched continously
	// Returns: None
	void OnCollisionStay( Collision inCollision )
	{
		// Restart reorientate timer if the shape is colliding with something
		mReorientateTimer = 0.0f;
	}
	
	// Method: OnCollisionExit
	// Description:
	// Called when another object exits collision with this one.
	// Returns: None
	void OnCollisionExit( Collision inCollision )
	{
		if( IsDraggableObject( inCollision.gameObject ) )
		{
			mShapeCollisionCount--;
		}
		
		mCollisionCount--;
		mGoldenCollisionCount--;
		
		mContactingShapes.Remove(inCollision.gameObject);
		
		if( inCollision.gameObject.GetComponent<BoxingGlove>() != null ||
			inCollision.gameObject.transform.parent != null && inCollision.gameObject.transform.parent.GetComponent<BoxingGlove>() != null )
		{
			mGoldenCollisionCount++;
		}
	}
	
	// Method: IsDraggableObject
	// Description:
	// Returns true if the object gameObject is draggable.
	// Returns: bool
	public static bool IsDraggableObject( GameObject inGameObject )
	{
		return inGameObject.GetComponent<ShapeDragComponent>() != null;
	}
	
	// Method: FindWings
	// Description:
	// Attempts to track down and add to the wing list of this shape.
	// Returns: None
	private void FindWings( GameObject inObject )
	{
		if( inObject.name.Contains("Wing") )
		{
			SpriteContainer spriteC = inObject.GetComponent<SpriteContainer>();
			
			if( spriteC )
			{
				mWingList.Add( spriteC );
			}
		}
		
		foreach (Transform child in inObject.transform)
      	{
			FindWings( child.gameObject );
      	}
	}
	
	// Method: StartFlappingWings
	// Description:
	// Play the wing animation on any wings attached to the shape.
	// Returns: None
	private void StartFlappingWings()
	{
		foreach( SpriteContainer spriteC in mWingList )
		{
			spriteC.PlayAnimation();
		}
	}
	
	// Method: StopFlappingWings
	// Description:
	// Stop any wings executing the wing flapping animation.
	// Returns: None
	private void StopFlappingWings()
	{
		foreach( SpriteContainer spriteC in mWingList )
		{
			spriteC.StopAnimation();
		}
	}

    // Method: SetDragEnabled
	// Description:
	// Allow or not users to drag the shape.
	// Returns: None
    public void SetDragEnabled( bool inEnabled )
	{
		mDragEnabled = inEnabled;
	}
	
	// Method: SetColliderEnabled
	// Description:
	// Toggles the collider of this shape on or off.
	// Returns: None
	public void SetColliderEnabled( bool inEnabled )
	{
		gameObject.collider.enabled = inEnabled;
		
		foreach(Transform child in transform)
		{
			if(child.gameObject.collider)
			{
				child.gameObject.collider.enabled = inEnabled;
			}
		}
	}
	
	// Method: SetDefaultRotation
	// Description:
	// Sets the rotation this shape has when in spawn area or for free play.
	// Returns: None
	public void SetDefaultRotation( float inRotation )
	{
		mDefaultRotation = inRotation;
	}
	
	// Method: SetToDefaultRotation
	// Description:
	// Reset the current rotation to the default.
	// Returns: None
	public void SetToDefaultRotation()
	{
		transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, mDefaultRotation);
	}
	
	// Method: SetSpawnPoint
	// Description:
	// Sets the spawn point that this shape is associated with. It can be null to disassociate it with a spawn point.
	// Returns: None
	public void SetSpawnPoint( SpawnPoint inSpawnPoint )
	{
		mSpawnPoint = inSpawnPoint;
		
		if( mSpawnPoint != null )
		{
			Freeze();
			SetShapeLayer( gameObject, sSpawnPointPhysicsLayer );
			
			// Give it a funky Z axis
			transform.position = new Vector3( transform.position.x, transform.position.y, 42.0f );
			
		}else
		{
			UnFreeze();
			SetDragEnabled( true );
			SetShapeLayer( gameObject, sShapePhysicsLayer );
			
			// Give it a funky Z axis
			transform.position = new Vector3( transform.position.x, transform.position.y, 40.0f );
			
		}
		
		if( mParachuteOverlay != null )
		{
			mParachuteOverlay.renderer.enabled = mSpawnPoint != null;
		}
			
	}
	
	// Method: IsOnSpawnPoint
	// Description:
	// Returns true if the shape is currently resting on a spawn point.
	// Returns: bool
	public bool IsOnSpawnPoint()
	{
		return mSpawnPoint != null;
	}
	
	// Method: SetRandom
	// Description:
	// Sets whether or not the shape was randomaly chosen.
	// Returns: None
	public void SetRandom()
	{
		mbWasRandomShape = true;
	}
	
	// Method: WasRandomShape
	// Description:
	// Returns true if the shape was chosen randomly.
	// Returns: bool
	public bool WasRandomShape()
	{
		return mbWasRandomShape;
	}
	
	// Method: SetInWater
	// Description:
	// Sets whether or not the shape is in water.
	// Returns: None
	public void SetInWater()
	{
		mbIsInWater = true;
	}
	
	// Method: IsInWater
	// Description:
	// Returns true if the shape in in water.
	// Returns: bool
	public bool IsInWater()
	{
		return mbIsInWater;
	}
}
