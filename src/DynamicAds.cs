using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A class that will display our dynamic ads within the game scene.
/// </summary>
public class DynamicAds : MonoBehaviour {
	
	private MeshRenderer meshRender;
	private BoxCollider boxCollider;
	/// <summary>
	/// Only the most recent instance to run Awake is reached by refreshAdvert.
	/// </summary>
	private static DynamicAds instance;
	
	/// <summary>
	/// The default texture for all ads
	/// </summary>
	public Texture2D defaultIcon;
	
	/// <summary>
	/// The ad slot prefix
	/// </summary>
	public string adSlotPrefix; 
	
	/// <summary>
	/// The unique dynamic ad id.
	/// </summary>
	public int uniqueDynamicAdId;

 	/// <summary>
	/// The default package. Ensure lower case e.g. com.torriro.zombierun
	/// </summary>
	public string defaultPackage = "com.torriro.agr";
	
	/// <summary>
	/// The next house ad increment if auto increment is used. Default is 1.
	/// </summary>
	public int nextHouseAdIncrement = 1;
	
	/// <summary>
	/// The scale of the ad - all using this script can have unique size ads
	/// </summary>
	public float scaleAd = 1.0f;
	
	/// <summary>
	/// Do the adverts take up the full screen, and be dismissed after it has been clicked? Advert will scale up then back down as notification
	/// </summary>
	public bool isFullScreen;
	
	/// <summary>
	/// Does the ad instantly show automatically or require calling of Show() method
	/// </summary>
	public bool autoShowAd = true;
	
	/// <summary>
	/// Is the ad currently showing?
	/// </summary>
	public bool loadedAd;
	
	/// <summary>
	/// Does the ad auto increment by one (1) when set to false. True if ad slot ends with a numeral. False if not e.g."BannerAd".
	/// </summary>
	public bool autoIncrementAd;
	
	/// <summary>
	/// The close button. Set this to your close button if required
	/// </summary>
	public GameObject closeButton;
	
	/// <summary>
	/// Store whether the advert should show
	/// </summary>
	bool showAd; 
	
	/// <summary>
	/// Store whether the add can use the fallback ad
	/// </summary>
	public bool canUseFallback = true; 
	
	/// <summary>
	/// Store all loaded slots.
	/// </summary>
	List<string> slotsList = new List<string>();
	
	/// <summary>
	/// Store the URL for this ad
	/// </summary>
	string url = string.Empty;
	
	/// <summary>
	/// Instruct when the back normal scale and large scale
	/// </summary>
	Vector3 normalScale, largeScale;
	
	/// <summary>
	/// Store the current slot thi script is calling for
	/// </summary>
	string slotIdReference;
	
	/// <summary>
	/// The queue system to swap between available slots
	/// </summary>
	int currentQueue;
	
	/// <summary>
	/// Store the wait timer for re-enabling available ad slots
	/// </summary>
	float waitTimer = 5;
	
	/// <summary>
	/// How many reloads are running inside each other, so each slot is tried once before giving up
	/// </summary>
	int reloadDepth;
	
	void Start () {
		loadedAd = false;
		showAd = autoShowAd;
		meshRender = GetComponent<MeshRenderer>();
		boxCollider = GetComponent<BoxCollider>();
		
		url = defaultPackage;
		// Shows the default icon until a server ad arrives. meshRender must already be fetched, or
		// loadTexture fails.
		loadTexture(defaultIcon);
		if(autoIncrementAd)
		{
			// Resumes at the slot number saved for this ad id. For example, prefix "Banner" with a
			// stored 3 gives slot "Banner3".
			nextHouseAdIncrement = PlayerPrefs.GetInt(AdPrefsPrefix + uniqueDynamicAdId, nextHouseAdIncrement);
			slotIdReference = adSlotPrefix + nextHouseAdIncrement;
		}
		else
		{
			slotIdReference = adSlotPrefix;
		}	
		
		AVHouseAdManager.Manager.GetXMLFromServer(true);
		
		Debug.Log(slotIdReference);
	}
	
	void Awake()
	{
		instance = this;
		// Subscribed before Start asks the server, so every downloaded slot reaches
		// AdvertImageDownloaded.
		AVHouseAdManager.Manager.advertImageDownloaded += AdvertImageDownloaded;
	}
	
	void Update()
	{
		// If ad failed then we're going to reload with another
		if (!loadedAd) 
		{
			// The first retry comes after 5 s, then one every 15 s until an ad loads.
			if(waitTimer <= 0)
			{
				reloadAdvert();
				waitTimer = 15;
			}
			else 
				waitTimer -= Time.deltaTime;
		}
	}
	
	/// <summary>
	/// This method will reload one of the available adverts
	/// </summary>
	public static void refreshAdvert()
	{
		if(instance != null)
		{		
			instance.reloadAdvert();
		}
	}
	
	/// <summary>
	/// Reload the adverts.
	/// </summary>
	void reloadAdvert()
	{
		// Reload adverts here if download failed...
		if(slotsList.Count > reloadDepth)
		{
			reloadDepth++;
			// Round robin through the slots, skipping one "Fallback" slot. With 3 slots and the
			// queue at 0, the next slot is 1, or 2 if slot 1 is a fallback.
			currentQueue = (++currentQueue) % slotsList.Count;
			slotIdReference = slotsList[currentQueue];
			if(slotIdReference.Contains("Fallback"))
			{
				currentQueue = (++currentQueue) % slotsList.Count;
				slotIdReference = slotsList[currentQueue];
			}
			ReloadAdWithSlotId(slotIdReference);
			reloadDepth--;
		}
	}
	
	void AdvertImageDownloaded (string slotName)
	{
		// Add all slots to slot list
		if(slotName.Contains(adSlotPrefix))
		{
			// Duplicates are kept. A slot reported twice appears twice in the rotation.
			slotsList.Add(slotName);
		}
		
		// If our ad is available, then show it
		if (slotName == slotIdReference) 
		{
			AdvertIsAvailable();
		}
	}
	
	/// <summary>
	/// Loads a texture and adjusts the scale to retain ratio.
	/// </summary>
	/// <param name="texture">Texture.</param>
	void loadTexture(Texture2D texture)
	{
		// The scale is reset first so the bounds below reflect the unscaled mesh.
		transform.localScale = new Vector3(1,1,1);
		meshRender.material.mainTexture = texture;
		// At 100 pixels per bounds unit, a 512x256 image on a mesh with 1x1 bounds gives 5.12 by
		// 2.56, times scaleAd.
		float scaleX = texture.width / (100 * meshRender.bounds.size.x);
		float scaleZ = texture.height / (100 * meshRender.bounds.size.y);
		Vector3 scale = new Vector3(scaleX * scaleAd, 1, scaleZ * scaleAd);
		transform.localScale = scale;
		normalScale = scale;
		largeScale = normalScale * 1.1f;
		boxCollider.size = new Vector3(meshRender.bounds.size.x / normalScale.x, 1, meshRender.bounds.size.y / normalScale.y);
	}
	
	/// <summary>
	/// Runs after the server advert was downloaded and we have an available advert in memory
	/// </summary>
	void AdvertIsAvailable()
	{
		// If our ad wasn't already updated
		if(!loadedAd)
		{
			// Get our advert object fromt the slot Id
			AVHouseAd advert = AVHouseAdManager.Manager.GetAdvertAtSlot(slotIdReference);			
			if(advert != null)
			{
				// An ad whose URL equals this string is never displayed; the rotation moves on to
				// another slot instead.
				if("com.evratro.hillclimb" == advert.adURL)
				{
					// Reload each advert until one loads, then it will display in this instance
					reloadAdvert();
				}
				else
				{
					// Load and continue with the ad
					loadTexture(advert.image);
					url = advert.adURL;
				}
				
				loadedAd = true;
				
				// If we are set to auto show the ad, then show
				if(showAd)
				{
					meshRender.enabled = true;
					boxCollider.enabled = true;
					// showAd is one-shot. Ads loaded later stay hidden until Show is called again.
					showAd = false;
					//Add close button if there is one
					if(closeButton != null)
						AddCloseButton();
				}
			}
		}
	}
	
	/// <summary>
	/// Track the click of the advert 
	/// </summary>
	void OnMouseDown()
	{
		// Instantly show this is clicked feedback
		this.gameObject.transform.localScale = largeScale;
		
		// Report the click with Google Analytics
		GoogleAnalytics.Instance.LogEvent("House Ad Clicked",slotIdReference, url, 0);
		Debug.Log("Advert URL: " + url);
		
		AVHouseAdInterface.OpenHouseAdUrl(url, slotIdReference);
		
		// If we have an ad, and have a close button
		if(loadedAd && meshRender.enabled && isFullScreen)
			Hide();
	}
	
	void OnMouseUp()
	{
		// Restore the normal scale
		this.gameObject.transform.localScale = normalScale;
	}
	
	/// <summary>
	/// Show this instance.
	/// </summary>
	public void Show()
	{
		showAd = true;
		ShowIfLoaded();
	}
	
	public void ShowIfLoaded()
	{
		if(loadedAd)
		{
			meshRender.enabled = true;
			boxCollider.enabled = true;
			showAd = false;
			
			//Add close button if there is one
			if(closeButton != null)
				AddCloseButton();
		}
	}
	
	/// <summary>
	/// Hide this instance.
	/// </summary>
	public void Hide()
	{
		meshRender.enabled = false;
		boxCollider.enabled = false;
		showAd = false;
		if(closeButton != null)
			closeButton.SetActive(false);
		
		if(autoIncrementAd)
		{
			nextHouseAdIncrement++;
			string slot = adSlotPrefix + nextHouseAdIncrement;
			// Wraps back to slot 1 when the next numbered slot does not exist, for example after
			// Banner4 when there is no Banner5.
			if(AVHouseAdManager.Manager.GetAdvertAtSlot(slot) == null)
			{
				nextHouseAdIncrement = 1;
				slot = adSlotPrefix + nextHouseAdIncrement;
			}
			ReloadAdWithSlotId(slot);
		}
	}
	
	/// <summary>
	/// Reloads the ad with slot identifier.
	/// </summary>
	/// <param name="slot">Slot.</param>
	public void ReloadAdWithSlotId(string slot)
	{
		// Cleared first so AdvertIsAvailable accepts the new slot.
		loadedAd = false;
		AVHouseAd advert = AVHouseAdManager.Manager.GetAdvertAtSlot(slot);
		bool usingAdvert = advert != null;
		if(!usingAdvert)
		{
			Debug.Log("Dynamic Ad: Ad slot '"+ slot + "' was not found!");
		}
		if(usingAdvert && "com.evratro.hillclimb" == advert.adURL)
		{
			// Default to fallback image if we do not have an advert
			usingAdvert = false;
		}
		if (!usingAdvert && canUseFallback)
		{
			Debug.Log("Dynamic Ad: Unable to use desired ad slot. Using fallback slot.");
			//Refresh the advert instead to load another one.
			refreshAdvert();
		}
		// Assigned after any fallback refresh, so the requested slot is the one referenced when
		// this returns.
		slotIdReference = slot;
		AdvertIsAvailable();
	}
	
	/// <summary>
	/// Adds the close button.
	/// </summary>
	void AddCloseButton(){
		closeButton.SetActive(true);
		// Puts the close button at the top-right corner of the ad's bounds, keeping the button's
		// own depth.
		Vector3 boundSize = new Vector3(meshRender.bounds.size.x / 2, meshRender.bounds.size.y / 2, 0);
		Vector3 backgroundPosition = new Vector3(transform.position.x, transform.position.y, closeButton.transform.position.z);
		closeButton.transform.position = backgroundPosition + boundSize;
	}
	
	protected static string AdPrefsPrefix = "avasp";
}
