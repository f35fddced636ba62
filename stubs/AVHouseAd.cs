// Stand-in for the house-ad plug-in: no ad server is reached. Whoever plays the server (the example or
// a test) puts adverts in, by slot name; GetXMLFromServer announces each one; an advert opened prints a line.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AVHouseAd {
	public string adURL;
	public Texture2D image;
}

public class AVHouseAdManager {
	public static AVHouseAdManager Manager = new AVHouseAdManager();
	public event Action<string> advertImageDownloaded;
	public OrderedDictionary<string, AVHouseAd> adverts = new OrderedDictionary<string, AVHouseAd>();

	public void GetXMLFromServer(bool forceDownload) {
		foreach (string slot in new List<string>(adverts.Keys)) {
			if (advertImageDownloaded != null) advertImageDownloaded(slot);
		}
	}

	public AVHouseAd GetAdvertAtSlot(string slot) {
		AVHouseAd advert;
		adverts.TryGetValue(slot, out advert);
		return advert;
	}
}

public static class AVHouseAdInterface {
	public static void OpenHouseAdUrl(string url, string slot) { Debug.Log("House ad: open " + url + " from " + slot); }
}
