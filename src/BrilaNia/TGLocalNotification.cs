/*
 * Schedules a weekly return reminder through an Android Java notification plugin. On the first
 * run, Start only sets a PlayerPrefs flag. On every later start it cancels the pending reminder
 * and schedules it again for seven days ahead, so the reminder keeps moving forward as long as the
 * player returns.
 */
using UnityEngine;
using static BrilaNia;

public class TGLocalNotification : MonoBehaviour {

	static int WEEKLY_NOTIFICATION = 4657;
	string fullClassName = "net.agasper.unitynotification.UnityNotificationManager";
	string unityClass = "com.unity3d.player.UnityPlayerNativeActivity";

	// Use this for initialization
	void Start () {

		if (PlayerPrefs.GetInt("WEEKLY_NOTIFICATION") == 1) {
			CancelNotification(WEEKLY_NOTIFICATION);
			// 604800 seconds is seven days, and SendNotification converts it to milliseconds for
			// the plugin.
			SendNotification(WEEKLY_NOTIFICATION, 604800, "Are you ready to FUN? Come back and play NOW!");

		} else {
			PlayerPrefs.SetInt("WEEKLY_NOTIFICATION", 1);
		}
	}


	public void SendNotification(int id, long seconds, string message) {
		Color32 color = new Color32(255, 68, 68, 255);
		bool sound = true;
		bool vibrate= true;
		bool lights = true;
		string bigIcon = "app_icon";

		using AndroidJavaClass UnityNoti = new AndroidJavaClass(fullClassName);
		if (UnityNoti != null) {
			// The color is packed as r×65536 + g×256 + b, so 255, 68, 68 becomes 16729156.
			UnityNoti.CallStatic("SetNotification", id, unityClass, seconds * 1000, Application.productName , message, message, sound ? 1 : 0, vibrate ? 1 : 0, lights ? 1 : 0, bigIcon, "notify_icon_small", (color.r * 65536 + color.g * 256 + color.b));
		}
	}

	public void CancelNotification(int id) {
		using AndroidJavaClass UnityNoti = new AndroidJavaClass(fullClassName);
		if (UnityNoti != null) {
			UnityNoti.CallStatic("CancelNotification", id);
		}
	}

}
