using UnityEngine;

public class InitialLoad : MonoBehaviour {

	bool tick = false;

	// Use this for initialization
	void Start () 
	{
		PlayerData.instance.previousSceneID = Application.loadedLevel;
		ShopManager.Instance.StartUp();
		SocialManager.Instance.StartUp();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The first Update only sets the flag, so level 1 loads on the second frame, after Start's
		// startup calls.
		if ( tick )
		{
			Application.LoadLevel( 1 );
		}

		// Delay the scene load by one frame
		tick = true;
	}
}
