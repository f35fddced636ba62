// Stand-in for the phone plug-in: the share sheet is not reached; the text sent prints a line.
using UnityEngine;

public static class AVAndroidInterface {
	public static void sendTextMessage(string text) { Debug.Log("Share: " + text); }
}
