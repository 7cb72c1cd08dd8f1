using UnityEngine;
using System.Collections;

public delegate void ShopEvent(string inID);

public class ShopManager : MonoBehaviour
{

	// BEGIN PRIVATE VARIABLES ---------------------------------------------------------------------
	private bool mIsAvailable = false;
	private GameObject mIAPScreen = null;
	private TextMesh mConnectingText = null;
	private TextMesh mErrorText = null;
	// END PRIVATE VARIABLES -----------------------------------------------------------------------

	// BEGIN Singleton Class -----------------------------------------------------------------------
	private ShopManager()
	{
	}
	
	public event ShopEvent OnItemPurchased;

	private static ShopManager sInstance = null;
	/// <summary>
	/// Lazily creates a GameObject on first access; DontDestroyOnLoad keeps this manager and its
	/// Unibiller handlers alive across scene loads.
	/// </summary>
	public static ShopManager Instance
	{
		get 
		{
			if (sInstance == null)
			{
				GameObject newGameObject = new GameObject("ShopManager");
				DontDestroyOnLoad(newGameObject);
				sInstance = newGameObject.AddComponent<ShopManager>();
				sInstance.Init();
			}
			return sInstance; 
		}
	}
	// END Singleton Class -------------------------------------------------------------------------

	// BEGIN Class functions -----------------------------------------------------------------------
	
	public void StartUp()
	{
	
	}

	/// <summary>
	/// Handlers are attached before Unibiller.Initialise so that callbacks raised during
	/// initialisation reach this object.
	/// </summary>
	private void Init()
	{
		// Register our events with the Unibiller
		Unibiller.onBillerReady += OnBillerReady;
		Unibiller.onTransactionsRestored += OnTransactionsRestored;
		Unibiller.onPurchaseCancelled += OnCancelled;
		Unibiller.onPurchaseFailed += OnFailed;
		Unibiller.onPurchaseComplete += OnPurchased;
		
		// Finally, initialise
		if(mIAPScreen == null)
		{
			// Requires Resources/Prefabs/IAPScreen with children ConnectingText and ErrorText
			// carrying TextMesh components; a missing child makes FindChild return null and Init
			// throw.
			GameObject iapPrefab = Resources.Load("Prefabs/IAPScreen", typeof(GameObject)) as GameObject;
			mIAPScreen = Instantiate(iapPrefab) as GameObject;
			DontDestroyOnLoad(mIAPScreen);
			// Starts hidden; only PurchaseItem and RestorePurchases show it.
			mIAPScreen.SetActive(false);
			mConnectingText = mIAPScreen.transform.FindChild("ConnectingText").gameObject.GetComponent<TextMesh>();
			mErrorText = mIAPScreen.transform.FindChild("ErrorText").gameObject.GetComponent<TextMesh>();
		}
		
		Unibiller.Initialise();	
		
	}
	
	void OnApplicationPause(bool paused)
	{
	}
	
	// When app regains focus, reinitialise or restore purchases.
	void OnApplicationFocus(bool focus)
	{
		if(focus)
		{
			// Regenerate static stuff and therefore anything that instances it here.
			if(!IsAvailable())
			{
				mIsAvailable = false;
				Unibiller.Initialise();	
			}
			else
			{
				// Other platforms restore automatically whenever focus returns; on iPhone, only
				// RestorePurchases triggers a restore.
				if(Application.platform != RuntimePlatform.IPhonePlayer)
				{
					Unibiller.restoreTransactions();
				}				
			}
		}
	}
	
	// Returns false while the IAP Manager is in it's startup routine - when it returns true game should offer IAP services
	public bool IsAvailable()
	{
		return mIsAvailable;
	}
	
	// Returns true if the IAP library is busy
	public bool IsProcessing()
	{
		// Busy means the biller is ready and the overlay is visible.
		return mIsAvailable && mIAPScreen.activeSelf;
	}
	
	void OnApplicationQuit()
	{
	}
	
	// BEGIN IAP API Functions ---------------------------------------------------------------------
	
	// Called once Unibiller is ready
	void OnBillerReady(UnibillState state)
	{
		// Any state other than CRITICAL_ERROR counts as ready.
		if(state != UnibillState.CRITICAL_ERROR)
		{
			mIsAvailable = true;
			if(Application.platform != RuntimePlatform.IPhonePlayer)
			{
				Unibiller.restoreTransactions();
			}			
		}
	}
	
	// Called after restore happens
	void OnTransactionsRestored(bool success)
	{
			// The overlay closes whether or not the restore succeeded.
			mIAPScreen.SetActive(false);			

	}

	// Force restore of previously bought purchases (useful for new devices, IOS only)
	public void RestorePurchases()
	{
			// Update IAP Screen text
			mIAPScreen.SetActive(true);
			mConnectingText.gameObject.SetActive(true);
			mErrorText.gameObject.SetActive(false);
			
			// Restore transactions
			Unibiller.restoreTransactions();
	}
	
	// Happens when transaction has gone through successfully (will trigger twice for SandBox Testers)
	void OnPurchased(PurchasableItem item)
	{
		mIAPScreen.SetActive(false);

		// Give item away if it's one time only purchase
		if(item.Id == "iap_penguins_characters")
		{
			PlayerData.instance.PurchaseAccessoriesPack();
		}
		else if(item.Id == "iap_penguins_gold")
		{
			PlayerData.instance.PurchaseGoldenPack();
		}
		else if(item.Id == "iap_fishpack_small")
		{
			PlayerData.instance.AddPurchasedFish(15);
		}
		else if(item.Id == "iap_fishpack_medium")
		{
			PlayerData.instance.AddPurchasedFish(40);
		}
		else if(item.Id == "iap_fishpack_large")
		{
			PlayerData.instance.AddPurchasedFish(100);
		}

		// Raised for every completed purchase, including ids not matched above, which grant
		// nothing here.
		if(OnItemPurchased != null)
			OnItemPurchased(item.Id);
	}

	void OnCancelled(PurchasableItem item)
	{
		mIAPScreen.SetActive(false);
	}

	void OnFailed(PurchasableItem item)
	{
		mConnectingText.gameObject.SetActive(false);
		mErrorText.gameObject.SetActive(true);
		
		// The overlay stays up showing the error until DoErrorWait hides it.
		StartCoroutine(DoErrorWait());
	}
	
	IEnumerator DoErrorWait()
	{
		float timer = 0.0f;
		float duration = 2.0f;
		while(true)
		{
			timer += Time.deltaTime;
			
			// The comparison is strict, so the wait ends on the first frame where elapsed time
			// exceeds 2 seconds, about 121 frames at 60 fps.
			if(timer > duration)
				break;

			yield return null;
		}	

		mIAPScreen.SetActive(false);
		yield return null;
	}

	// Kicks off an IAP request - on sandbox or actual, this will result in a call to onTransactionComplete
	public void PurchaseItem(string inProductID)
	{
			// Reveal IAP Screen with more pretty graphix
			mIAPScreen.SetActive(true);
			mConnectingText.gameObject.SetActive(true);
			mErrorText.gameObject.SetActive(false);
			// Moves the overlay to x=0, y=0 while keeping its depth.
			mIAPScreen.transform.position = new Vector3(0, 0, mIAPScreen.transform.position.z);
		
		Unibiller.initiatePurchase(inProductID);		
	}
	
	// Gets wether they've purchased an itme (or restored it)
	public bool HasPurchasedItem(string inProductID)
	{
		return Unibiller.GetPurchaseCount(inProductID) > 0;
	}
	
	// Gets the price from the market
	public string GetProductCost(string inProductID)
	{
		return Unibiller.GetPurchasableItemById(inProductID).localizedPriceString;
	}

	// END IAP API Functions -----------------------------------------------------------------------
	

}
