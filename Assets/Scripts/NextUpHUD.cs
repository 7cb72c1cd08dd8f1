/*
 * Shows icons for the next wave's shapes in a panel that slides off-screen, swaps its icons while
 * hidden, and slides back. ShowNextWave either refreshes the icons in place or starts
 * TransitionOut. Update moves the panel along the tween. When TransitionOut finishes, it switches
 * to TransitionIn and loads the new icons, then settles in Active. Entering Active shows the
 * tutorial text, but Update hides it again on any frame where neither icon is active.
 */
using UnityEngine;


public class NextUpHUD : LevelResetComponent
{
	enum eState
	{
		TransitionOut,
		TransitionIn,
		Active,
	}
	
	public Level level;

	public SpriteContainer leftIcon;
	public SpriteContainer rightIcon;
	
	public GameObject tutorialText;

	public float hiddenHeight;
	public float visibleHeight;
	public float transitionDuration;

	eState meState = eState.Active;
	float mStateTimer = 0;
	Tween mTween;

	public override void ResetState()
	{
		SetState(eState.Active);
	}

	/// <summary>
	/// Each state change resets the timer and restarts the tween. This needs mTween, which Start
	/// creates.
	/// </summary>
	private void SetState(eState inState)
	{
		meState = inState;
		mStateTimer = 0;

		if(inState == eState.TransitionIn)
		{
			mTween.Run(Tween.EaseType.easeOutBounce, transitionDuration);
		}
		else
		{
			mTween.Run(Tween.EaseType.easeInQuart, transitionDuration);
		}

		if(meState == eState.Active)
		{
			ShowTutorialText();
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		mTween = Tween.Create(Tween.IgnoreTimeScale.False);
		
		SetState(eState.Active);
	}

	// Update is called once per frame
	void Update ()
	{
		mStateTimer += Time.smoothDeltaTime;
		switch(meState)
		{

		case eState.Active:
			transform.localPosition = new Vector3(transform.localPosition.x, visibleHeight, transform.localPosition.z);
			break;

		case eState.TransitionOut:
			// A tween value of 0 keeps the panel at visibleHeight and 1 puts it at hiddenHeight.
			// For example, with visible 0 and hidden -100, a value of 0.25 gives -25.
			float newHeight = visibleHeight + (hiddenHeight - visibleHeight) * mTween.GetValue();
			transform.localPosition = new Vector3(transform.localPosition.x, newHeight, transform.localPosition.z);
			
			if(mTween.IsFinished())
			{
				GameAudio.PlaySound(GameAudio.instance.hudSlide);

				// Icons change only after the panel is fully off-screen, so the player does not
				// see the swap.
				SetState(eState.TransitionIn);
				SetNextShapeDisplay();
			}
			break;

		case eState.TransitionIn:
			// The same interpolation using 1 - value, so the panel travels from hidden back to
			// visible.
			float newHeight2 = visibleHeight + (hiddenHeight - visibleHeight) * (1 - mTween.GetValue());
			transform.localPosition = new Vector3(transform.localPosition.x, newHeight2, transform.localPosition.z);
			
			if(mTween.IsFinished())
			{
				SetState(eState.Active);
			}
			break;
		}

		// Runs after the state switch, so when Active re-shows the text on a wave with no icons,
		// it is hidden again in the same frame.
		if(!rightIcon.gameObject.active && !leftIcon.gameObject.active)
		{
			HideTutorialText();
		}
	}

	public void ShowNextWave(bool inTransition)
	{
		if(!inTransition)
		{
			SetState(eState.Active);
			SetNextShapeDisplay();
		}
		else
		{
			GameAudio.PlaySound(GameAudio.instance.hudSlide);
			SetState(eState.TransitionOut);
		}
	}

	private void ShowTutorialText()
	{
		tutorialText.SetActiveRecursively(true);
	}

	private void HideTutorialText()
	{
		tutorialText.SetActiveRecursively(false);
	}

	private void SetNextShapeDisplay()
	{
		// A single-spawn wave uses only the right icon; a failed shape lookup hides both icons.
		if(level.GetNextWaveSpawnCount() == 1)
		{
			string shapeName = string.Empty;
			float rotation = 0;
			if(level.GetNextShapeInfo(0, ref shapeName, ref rotation))
			{
				leftIcon.gameObject.SetActiveRecursively(false);
				rightIcon.gameObject.SetActiveRecursively(true);
				
				SetDisplayShape(rightIcon, shapeName, rotation);
			}
			else
			{
				leftIcon.gameObject.SetActiveRecursively(false);
				rightIcon.gameObject.SetActiveRecursively(false);
			}
			
			return;
		}

		leftIcon.gameObject.SetActiveRecursively(true);
		rightIcon.gameObject.SetActiveRecursively(true);

		// i = 0 puts shape index 1 on the right icon and i = 1 puts shape index 0 on the left, so
		// the first shape appears on the left. A failed lookup hides that icon.
		for(int i=0; i<2; ++i)
		{
			string shapeName = string.Empty;
			float rotation = 0;
			if(level.GetNextShapeInfo((1-i), ref shapeName, ref rotation))
			{
				if(i == 0)
				{
					SetDisplayShape(rightIcon, shapeName, rotation);
				}
				else
				{
					SetDisplayShape(leftIcon, shapeName, rotation);
				}
			}
			else
			{
				if(i == 0)
				{
					rightIcon.gameObject.SetActiveRecursively(false);
				}
				else
				{
					leftIcon.gameObject.SetActiveRecursively(false);
				}
			}
		}

	}
	
	private void SetDisplayShape(SpriteContainer inContainer, string inShapeName, float inRotation)
	{
		// Substring tests run in order and the first match wins, so a name containing two keywords
		// gets the earlier one's sprite. A name that matches none hides the container, but its
		// rotation is still set.
		if(inShapeName.Contains("Anvil"))
		{
			inContainer.SetActiveSprite("Sprite_Anvil");
		}
		else if(inShapeName.Contains("Circle"))
		{
			inContainer.SetActiveSprite("Sprite_Circle");
		}
		else if(inShapeName.Contains("Random"))
		{
			inContainer.SetActiveSprite("Sprite_Crate");
		}
		else if(inShapeName.Contains("Egg"))
		{
			inContainer.SetActiveSprite("Sprite_Egg");
		}
		else if(inShapeName.Contains("Fat"))
		{
			inContainer.SetActiveSprite("Sprite_Fat");
		}
		else if(inShapeName.Contains("Hexagon"))
		{
			inContainer.SetActiveSprite("Sprite_Hexagon");
		}
		else if(inShapeName.Contains("Parallelogram"))
		{
			inContainer.SetActiveSprite("Sprite_Parallelogram");
		}
		else if(inShapeName.Contains("Rectangle"))
		{
			inContainer.SetActiveSprite("Sprite_Rectangle");
		}
		else if(inShapeName.Contains("Square"))
		{
			inContainer.SetActiveSprite("Sprite_Square");
		}
		else if(inShapeName.Contains("Triangle"))
		{
			inContainer.SetActiveSprite("Sprite_Triangle");
		}
		else if(inShapeName.Contains("IceBlockTall"))
		{
			inContainer.SetActiveSprite("Sprite_Rectangle");
		}
		else if(inShapeName.Contains("IceBlockLong"))
		{
			inContainer.SetActiveSprite("Sprite_Rectangle");
			// Long ice blocks reuse the rectangle sprite turned a further 90 degrees, so a
			// rotation of 0 becomes 90.
			inRotation += 90;
		}
		else
		{
			inContainer.gameObject.SetActiveRecursively(false);
		}
		
		inContainer.SetRotation(inRotation);
	}
}
