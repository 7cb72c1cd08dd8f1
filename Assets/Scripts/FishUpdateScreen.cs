/*
 * Animates the player's total fish count changing by fishDelta and, inside a level, then slides in
 * store shelves and buttons. OnEnter resets positions, picks which shelves to show and enters
 * Waiting. Update then walks a state machine: Waiting, then Adding (one fish drops in per step) or
 * Removing (one fish leaves per step), then FishGroupSlide, ShelfSlide, ButtonsPopUp and Finished,
 * with SetState starting each step's tween and sound. Whether hud is assigned decides the in-game
 * behaviour. In game, Update also refreshes store buttons and prices every frame, and purchase
 * events set a new fishDelta and reshow the screen.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class FishUpdateScreen : GUIScreen
{
    /// <summary>
    /// Steps of the count animation; they are entered only through SetState so that the timer,
    /// tween and texts stay in step.
    /// </summary>
    private enum State
    {
        Waiting,
        Adding,
        Removing,
        FishGroupSlide,
        ShelfSlide,
        ButtonsPopUp,
        Finished,
    }

	public HUD hud;
    public GameObject buttonGroup;

    public ResultGameState resultGameState;

    public GameObject fishSprite;
    public GameObject fishCountSprite;
    public GameObject fishUpdateGroup;

    public GameObject characterBuyButton;
    public GameObject goldPackBuyButton;

    public TextMesh fishCountText;
    public TextMesh fishDeltaText;

    /// <summary>
    /// The signed change to show. The stored total already includes it, so the animation starts
    /// from total minus fishDelta and counts toward the total.
    /// </summary>
    public int fishDelta;

    public GameObject charactersPackShelf;
    public GameObject fishShelf;
    public GameObject goldPenguinPackShelf;
    public GameObject shelves;

    public GameObject[] fishPackButtons;
    public TextMesh[] fishPackPrices;

    public GameObject characterPackButton;
    public GameObject characterPackPrice;

    public GameObject goldPackButton;
    public GameObject goldPackPrice;

    public AudioSource resultMusic;


    /// <summary>
    /// When false, an in-game run finishes without the shelves and moves to SkipLevelScreen two
    /// seconds later; OnExit sets it back to true.
    /// </summary>
    public bool showShelf = true;

    State mState = State.Waiting;
    float mStateTimer = 0.0f;
    int mFishNumber = 0;

    /// <summary>
    /// Resting Y of the falling fish sprite; Adding drops it from 580 to here, and Removing carries
    /// it on to -580.
    /// </summary>
    float fishPositionY = 165.0f;

    Tween mTween;

    public override float GetTransitionTime()
    {
        return 0.4f;
    }


    protected override void Start()
    {
        // One tween is shared by Adding, Removing, ShelfSlide and ButtonsPopUp, and each of them
        // restarts it in SetState.
        mTween = Tween.Create(Tween.IgnoreTimeScale.False);
        base.Start();
    }

	public override void OnEnter()
    {
        // SetState(Waiting) runs before the in-game resets below. A zero delta has therefore
        // already jumped to FishGroupSlide when the group is put back at zero, and Update then
        // slides it up.
        SetState(State.Waiting);

        if (IsInGameScreen())
        {
            // Time scale is forced to normal because every animation here advances by the scaled
            // Time.smoothDeltaTime or by a tween that does not ignore time scale.
            Time.timeScale = 1.0f;

            fishCountSprite.GetComponent<PunchRotationAnimation>().Stop();

            fishUpdateGroup.transform.localPosition = Vector3.zero;

            // Shelves start 768 units to the right of their place and the buttons 200 units below
            // theirs; ShelfSlide and ButtonsPopUp bring both back to 0.
            shelves.transform.localPosition = new Vector3(768.0f, shelves.transform.localPosition.y,
                shelves.transform.localPosition.z);

            buttonGroup.transform.localPosition = new Vector3(buttonGroup.transform.localPosition.x,
                -200.0f, buttonGroup.transform.localPosition.z);

			// Shelf choice by owned packs. With only the accessories pack, the gold shelf shows
			// 60% of the time and the fish shelf otherwise. With only the gold pack, the character
			// shelf shows 60% of the time and the fish shelf otherwise. With both packs, the fish
			// shelf always shows. With neither, the gold shelf shows 60% of the time and the
			// character shelf otherwise.
			if (PlayerData.instance.OwnsAccessoriesPack() && !PlayerData.instance.OwnsGoldenPack())
			{
                bool showGoldPackShelf = Random.Range(0.0f, 1.0f) < 0.6f ? true : false;
                goldPenguinPackShelf.SetActiveRecursively(showGoldPackShelf);
                charactersPackShelf.SetActiveRecursively(false);
                fishShelf.SetActiveRecursively(!showGoldPackShelf);
			}
			else if (!PlayerData.instance.OwnsAccessoriesPack() && PlayerData.instance.OwnsGoldenPack())
			{
                bool showCharacterPackShelf = Random.Range(0.0f, 1.0f) < 0.6f ? true : false;
                goldPenguinPackShelf.SetActiveRecursively(false);
                charactersPackShelf.SetActiveRecursively(showCharacterPackShelf);
                fishShelf.SetActiveRecursively(!showCharacterPackShelf);
			}
			else if (PlayerData.instance.OwnsAccessoriesPack() && PlayerData.instance.OwnsGoldenPack())
			{
                goldPenguinPackShelf.SetActiveRecursively(false);
                charactersPackShelf.SetActiveRecursively(false);
                fishShelf.SetActiveRecursively(true);
			}
			else
			{
				bool showGoldPackShelf = (Random.Range(0.0f, 1.0f) < 0.6f) ? true : false;
				goldPenguinPackShelf.SetActiveRecursively(showGoldPackShelf);
				charactersPackShelf.SetActiveRecursively(!showGoldPackShelf);
				fishShelf.SetActiveRecursively(false);
			}
        }
    }

    public override void OnExit()
    {
        showShelf = true;
    }

    bool IsInGameScreen()
    {
        return hud != null;
    }

    void SetState(State inNewState)
    {
        // Leaving FishGroupSlide, whatever the next state is, starts the count sprite's punch
        // rotation.
        if (mState == State.FishGroupSlide) fishCountSprite.GetComponent<PunchRotationAnimation>().Run();
        
        mState = inNewState;
        mStateTimer = 0.0f;

        switch (mState)
        {
            case State.Adding:
                mTween.Run(Tween.EaseType.easeOutQuart, 0.3f);
                GameAudio.PlaySound(GameAudio.instance.clank);
                break;
            case State.Removing:
                mTween.Run(Tween.EaseType.easeInQuart, 0.3f);
                GameAudio.PlaySound(GameAudio.instance.clank);
                break;
            case State.ShelfSlide:
                mTween.Run(Tween.EaseType.easeOutBack, 0.5f);
                GameAudio.PlaySound(GameAudio.instance.hudSlide);
                break;
            case State.ButtonsPopUp:
                mTween.Run(Tween.EaseType.easeOutBack, 0.5f);
                GameAudio.PlaySound(GameAudio.instance.hudSlide);
                break;
            default:
                break;
        }

        // Waiting sets the starting text. With a total of 50: delta 3 shows "x 47" and "+ 3";
        // delta -5 shows "x 55" and "- 5"; delta 0 shows "x 50" and goes straight to
        // FishGroupSlide, skipping the drop.
        if (mState == State.Waiting)
        {
            mFishNumber = 0;
            fishSprite.SetActiveRecursively(true);

            if (fishDelta == 0)
            {
                fishCountText.text = "x " + (PlayerData.instance.GetTotalFishCount() -
                    Mathf.Abs(fishDelta)).ToString();
                fishDeltaText.text = string.Empty;
                SetState(State.FishGroupSlide);
            }
            else if (fishDelta > 0)
            {
                fishCountText.text = "x " + (PlayerData.instance.GetTotalFishCount() -
                    Mathf.Abs(fishDelta)).ToString();
                fishDeltaText.text = "+ " + Mathf.Abs(fishDelta).ToString();
            }
            else
            {
                fishCountText.text = "x " + (PlayerData.instance.GetTotalFishCount() +
                    Mathf.Abs(fishDelta)).ToString();
                fishDeltaText.text = "- " + Mathf.Abs(fishDelta).ToString();
            }
        }
        else if (mState == State.Removing)
        {
            // Removing updates the texts as each step starts, not when its tween ends. With a
            // total of 10 and delta -2, the first step shows "x 11" and "- 1", and the second
            // shows "x 10" with an empty delta text.
            mFishNumber++;
            fishCountText.text = "x " + (PlayerData.instance.GetTotalFishCount() +
                (Mathf.Abs(fishDelta) - mFishNumber)).ToString();
            int value = Mathf.Abs(fishDelta) - mFishNumber;
            fishDeltaText.text = (value > 0) ? "- " + (Mathf.Abs(fishDelta) - mFishNumber).ToString() : string.Empty;
            StartCoroutine(AnimateFishPop());
        }
        else if (mState == State.FishGroupSlide)
        {
            fishSprite.SetActiveRecursively(false);
        }
    }

	protected override void Update()
    {
        // The state machine pauses during any screen transition; the store refresh further down
        // keeps running.
        if (mIsActive && !GUIScreenManager.sIsTransitioning)
        {
            mStateTimer += Time.smoothDeltaTime;

            switch (mState)
            {
                case State.Waiting:
                    if (mStateTimer > 0.5f)
                    {
                        // When the screen was entered with a zero delta, SetState has already left
                        // Waiting, so here positive deltas add and negative ones remove.
                        if (fishDelta > 0) SetState(State.Adding);
                        else SetState(State.Removing);
                    }
                    break;
                case State.Adding:
                    float t1 = mTween.GetValue();
                    // Y runs from 580 down to fishPositionY as t1 goes from 0 to 1.
                    fishSprite.transform.localPosition = new Vector3(fishSprite.transform.localPosition.x,
                        fishPositionY + (580.0f - fishPositionY) * (1.0f - t1), fishSprite.transform.localPosition.z);

                    if (mTween.IsFinished())
                    {
                        // Deltas under 10 count one fish per drop, while 10 or more take a single
                        // drop that jumps straight to the final total. With a total of 50 and
                        // delta 3, the drops show "x 48" "+ 2", then "x 49" "+ 1", then "x 50"
                        // with no delta text.
                        if (fishDelta < 10)
                        {
                            mFishNumber++;
                            fishCountText.text = "x " + (PlayerData.instance.GetTotalFishCount() -
                                (Mathf.Abs(fishDelta) - mFishNumber)).ToString();
                            int value = Mathf.Abs(fishDelta) - mFishNumber;
                            fishDeltaText.text = (value > 0) ? "+ " + (Mathf.Abs(fishDelta) - mFishNumber).ToString() : string.Empty;
                        }
                        else
                        {
                        fishCountText.text = "x " + (PlayerData.instance.GetTotalFishCount()).ToString();
                        fishDeltaText.text = string.Empty;
                        }

                        StartCoroutine(AnimateFishPop());

                        if (fishDelta >= 10 || mFishNumber >= Mathf.Abs(fishDelta))
                        {
                            // Outside a level, or with showShelf off, the shelves are skipped and
                            // Finished handles the exit.
                            if (IsInGameScreen() && showShelf) SetState(State.FishGroupSlide);
                            else SetState(State.Finished);
                        }
                        else SetState(State.Adding);
                    }
                    break;
                case State.Removing:
                    float t2 = mTween.GetValue();
                    fishSprite.transform.localPosition = new Vector3(fishSprite.transform.localPosition.x,
                        fishPositionY - (580.0f + fishPositionY) * t2, fishSprite.transform.localPosition.z);

                    if (mTween.IsFinished())
                    {
                        if (mFishNumber >= Mathf.Abs(fishDelta))
                        {
                            // After the last fish leaves, the shelves are hidden. In game, the
                            // screen then moves straight on to the next level or the zone screen
                            // without reaching Finished.
                            shelves.SetActiveRecursively(false);

                            if (IsInGameScreen()) GoToNextLocation();
                            else SetState(State.Finished);
                        }
                        else SetState(State.Removing);
                    }
                    break;
                case State.FishGroupSlide:
                    // The smoothstep input reaches 1 at 0.5 s, raising the group toward y 155 (155
                    // × t3); the state itself lasts until 0.75 s.
                    float t3 = GameMaths.SmoothStep(mStateTimer / 0.50f);
                    fishUpdateGroup.transform.localPosition = new Vector3(fishUpdateGroup.transform.localPosition.x,
                        155.0f * t3, fishUpdateGroup.transform.localPosition.z);

                    if (mStateTimer >= 0.75f) SetState(State.ShelfSlide);
                    break;
                case State.ShelfSlide:
                    float t4 = mTween.GetValue();

                    // X goes from 768 at t4 = 0 to 0 at t4 = 1; easeOutBack can carry it briefly
                    // past 0 before it settles.
                    shelves.transform.localPosition = new Vector3(768.0f * (1.0f - t4), shelves.transform.localPosition.y,
                        shelves.transform.localPosition.z);

                    if (mTween.IsFinished()) SetState(State.ButtonsPopUp);
                    break;
                case State.ButtonsPopUp:
                    float t5 = mTween.GetValue();

                    buttonGroup.transform.localPosition = new Vector3(buttonGroup.transform.localPosition.x,
                        -200.0f * (1.0f - t5), buttonGroup.transform.localPosition.z);

                    if (mTween.IsFinished()) SetState(State.Finished);
                    break;
                case State.Finished:
                    // Finished waits 2 s. In game with showShelf true, nothing happens here, and
                    // the player leaves through the Continue, Menu or Restart buttons.
                    if (mStateTimer > 2.0f)
                    {
                        // Out of the level -> goes back to zone screen
                        if (!IsInGameScreen())
                        {
                            mScreenManager.SetCurrentScreenByName("ZoneScreen", true, false);
                        }
                        // In Game -> goes to skip level
                        else if (IsInGameScreen() && !showShelf)
                        {
                            mScreenManager.SetCurrentScreenByName("SkipLevelScreen", true, true);
                        }
                    }
                    break;
            }
        }

        // Every frame while active in game, even during transitions, the store buttons follow
        // ShopManager availability. Fish pack prices are read only when the store is available,
        // but the character and gold pack prices are read regardless.
        if (mIsActive && IsInGameScreen())
        {
            foreach(GameObject button in fishPackButtons)
            {
                button.SetActive(ShopManager.Instance.IsAvailable());
            }

            if (ShopManager.Instance.IsAvailable())
            {
                // Price slots 0, 1 and 2 hold the small, medium and large fish packs, so
                // fishPackPrices needs at least three entries.
                fishPackPrices[0].text =
                    ShopManager.Instance.GetProductCost("iap_fishpack_small");

                fishPackPrices[1].text =
                    ShopManager.Instance.GetProductCost("iap_fishpack_medium");

                fishPackPrices[2].text =
                    ShopManager.Instance.GetProductCost("iap_fishpack_large");
            }

            characterPackButton.SetActive(ShopManager.Instance.IsAvailable());
            characterPackPrice.SetActive(ShopManager.Instance.IsAvailable());

            goldPackButton.SetActive(ShopManager.Instance.IsAvailable());
            goldPackPrice.SetActive(ShopManager.Instance.IsAvailable());

            characterPackPrice.GetComponent<TextMesh>().text
                                = ShopManager.Instance.GetProductCost("iap_penguins_characters");

            goldPackPrice.GetComponent<TextMesh>().text
                                = ShopManager.Instance.GetProductCost("iap_penguins_gold");
        }
    }

    IEnumerator AnimateFishPop()
    {
        // Each frame the scale is 1 + 0.75 × (1 − SmoothStep(elapsed / 0.3)). Once 0.3 s have
        // passed, the scale is set to exactly 1, so the loop never leaves a partial scale behind.
        float animationTimer = 0;
        float animationDuration = 0.3f;

        while (true)
        {
            animationTimer += Time.smoothDeltaTime;

            float transitionValue = 1.0f - GameMaths.SmoothStep(animationTimer / animationDuration);
            
            fishCountSprite.transform.localScale = new Vector3(1.0f + 0.75f * transitionValue,
                                                                1.0f + 0.75f * transitionValue,
                                                                fishCountSprite.transform.localScale.z);

            if(animationTimer > animationDuration) break;
            yield return null;
        }

        fishCountSprite.transform.localScale = new Vector3(1.0f,
                                                            1.0f,
                                                            1.0f);
        yield return null;
    }

    public override void OnButtonPressed(GameObject inGameObject, string inObjectName)
    {
        // Names are matched with Contains, so any object whose name includes the word triggers the
        // branch; base.OnButtonPressed runs after every branch.
        if (inObjectName.Contains("ContinueButton"))
        {
            GoToNextLocation();
        }
        else if (inObjectName.Contains("MenuButton"))
        {
            // Menu returns to the zone screen after a zone unlock and to the level screen
            // otherwise.
            if (resultGameState.WasNewZoneUnlocked()) PlayerData.instance.SetReturnScreen("ZoneScreen");
            else PlayerData.instance.SetReturnScreen("LevelScreen");

            hud.ActivateLoadingToLevel(1, false);
        }
        else if (inObjectName.Contains("RestartButton"))
        {
            Game.instance.ResetLevel(false);

            resultMusic.Stop();
        }

        base.OnButtonPressed(inGameObject, inObjectName);
    }

    /// <summary>
    /// Does nothing outside a level. Level indices run from 0, so the last index, levelCount - 1,
    /// goes to the zone screen instead of advancing.
    /// </summary>
    private void GoToNextLocation()
    {
        if (hud != null)
        {
            if (PlayerData.instance.GetCurrentLevel() + 1 < PlayerData.levelCount)
            {
                PlayerData.instance.SetCurrentLevel(PlayerData.instance.GetCurrentLevel() + 1);
                Game.instance.PlayNextLevel();
            }
            else
            {
                PlayerData.instance.SetReturnScreen("ZoneScreen");
                hud.ActivateLoadingToLevel(1, false);
            }

            resultMusic.Stop();
        }
    }

    public override void OnButtonUp(GameObject inGameObject, string inObjectName)
    {
        // Unlike in OnButtonPressed, these names must match exactly. Each one maps to a store
        // product ID, and purchases start only in game.
        if (IsInGameScreen())
        {
            if (inObjectName == "BuyAccessoriesPackButton")
            {
                // Accessories Pack Purchase
                ShopManager.Instance.PurchaseItem("iap_penguins_characters");
            }

            if(inObjectName == "BuyGoldPackButton")
            {
                // Gold Pack Purchase
                ShopManager.Instance.PurchaseItem("iap_penguins_gold");
            }

            if (inObjectName == "Buy100FishButton")
            {
                // 100 Fish Pack Purchase
                ShopManager.Instance.PurchaseItem("iap_fishpack_large");
            }

            if (inObjectName == "Buy40FishButton")
            {
                // 40 Fish Pack Purchase
                ShopManager.Instance.PurchaseItem("iap_fishpack_medium");
            }

            if (inObjectName == "Buy15FishButton")
            {
                // 15 Fish Pack Purchase
                ShopManager.Instance.PurchaseItem("iap_fishpack_small");
            }
        }
    }

    /// <summary>
    /// Store purchase callback, acted on only in game. Character and gold pack purchases hide their
    /// buy buttons. Fish packs set fishDelta to 15, 40 or 100 and ask hud to make this screen
    /// current again; since 100 is at least 10, Adding would show it in a single drop.
    /// </summary>
    public void PurchaseEvent(string inProductID)
    {
        if (IsInGameScreen())
        {
            if(inProductID == "iap_penguins_characters")
            {
                characterBuyButton.SetActiveRecursively(false);
            }

            if(inProductID == "iap_penguins_gold")
            {
                goldPackBuyButton.SetActiveRecursively(false);
            }

            if (inProductID == "iap_fishpack_large")
            {
                fishDelta = 100;
                hud.SetCurrentScreen(this, false, false);
            }

            if (inProductID == "iap_fishpack_medium")
            {
                fishDelta = 40;
                hud.SetCurrentScreen(this, false, false);
            }

            if (inProductID == "iap_fishpack_small")
            {
                fishDelta = 15;
                hud.SetCurrentScreen(this, false, false);
            }
        }
    }
}
