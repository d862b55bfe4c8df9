/*
 * Backs the settings panel. It shows sound and notification toggles from Global flags and saves
 * changes to PlayerPrefs. Other buttons go to leaderboards, achievements, cloud save and load, the
 * store page and the language panel. Setting redraws the icons and runs on enable and after each
 * toggle or share. ShareGame launches an Android share chooser and grants a one-time reward, and
 * the native structs and externs expose platform share calls.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Runtime.InteropServices;

public class Settings : MonoBehaviour {

	public GameObject LanguagePanel;
	public UISprite BGM;
	public UISprite Notify;
	public UILabel[] txt_Settings;

	public GameObject shareEvent;
	public GameObject ratingEvent;

	void Start()
	{
		// Label i shows string entry 82 + i, so the label order in the inspector must match the
		// string table order.
		for (int i = 0; i < txt_Settings.Length; i++) {
			txt_Settings [i].text = Global.Strings [82 + i].text;
		}
	}

	void OnEnable()
	{
		Setting ();
    }

	void Setting()
	{
		if (Global.bMute)
			BGM.spriteName = "Icon_SoundOff";
		else
			BGM.spriteName = "Icon_SoundOn";

		// All four button states get the same sprite; otherwise UIButton would swap back to its
		// old sprite on hover or press.
		BGM.GetComponent<UIButton> ().normalSprite = BGM.spriteName;
		BGM.GetComponent<UIButton> ().disabledSprite = BGM.spriteName;
		BGM.GetComponent<UIButton> ().pressedSprite = BGM.spriteName;
		BGM.GetComponent<UIButton> ().hoverSprite = BGM.spriteName;

		if (Global.bNotify)
			Notify.spriteName = "Icon_NotiOn";
		else
			Notify.spriteName = "Icon_NotiOff";

		Notify.GetComponent<UIButton> ().normalSprite = Notify.spriteName;
		Notify.GetComponent<UIButton> ().disabledSprite = Notify.spriteName;
		Notify.GetComponent<UIButton> ().pressedSprite = Notify.spriteName;
		Notify.GetComponent<UIButton> ().hoverSprite = Notify.spriteName;

		// The share reward button stays visible until the share event has been claimed, and the
		// rating button is always hidden.
		shareEvent.SetActive(!Global.pData.shareEvent);
		ratingEvent.SetActive (false);
	}

	public void SoundOnOff()
	{
		Global.bMute = !Global.bMute;
		// Muting disables both the effects source and the UIManager's music source, not just their
		// volume.
		Global.SFX.enabled = !Global.bMute;
		UIManager.uiManager.GetComponent<AudioSource> ().enabled = !Global.bMute;
		// Stored as the bool's text, "True" or "False".
		PlayerPrefs.SetString ("Mute", "" + Global.bMute);
		Setting ();
	}

	public void NotifyOnOff()
	{
		Global.bNotify = !Global.bNotify;
		PlayerPrefs.SetString ("Notify", "" +Global.bNotify);
		Setting ();
	}

	public void Rating()
	{
		Application.OpenURL ("market://details?id=com.Zalvovex.EzrealMirror2");
	}

	public void Ranking()
	{
		Global.gpgs.ShowLeaderBoard ();
	}

	public void Achivement()
	{
		Global.gpgs.ShowAchieveBoard ();
	}

	public void Save()
	{
		UIManager.uiManager.Loading.SetActive (true);
		PlayerData.SaveCloud ();
	}

	public void Load()
	{
		UIManager.uiManager.Loading.SetActive (true);
		PlayerData.LoadFromCloud ();
	}

	public void Language()
	{
		Global.OpenUI (LanguagePanel);
	}

	public void Facebook()
	{
		Application.OpenURL ("https://www.facebook.com/Zalvovex/");
	}

	public void ShareGame()
	{
		string title = string.Empty;
		string message = string.Empty;

		if (Global.Language == 0) {
			title = "이즈리얼 미러전2";
			message =  "구글플레이에서 다운로드 받으세요!\n"
							+"https://play.google.com/store/apps/details?id=com.Zalvovex.EzrealMirror2";
		} else {
			title = "Ezreal Mirror Match2";
			message = "Download the game on play store at\n"
				+ "https://play.google.com/store/apps/details?id=com.Zalvovex.EzrealMirror2";
		}

		// Builds an ACTION_SEND intent with plain text, a subject and a body through the Android
		// JNI bridge. It wraps the intent in a chooser titled Share and starts it from Unity's
		// current activity.
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), title);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message);

		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

		AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share");
		currentActivity.Call("startActivity", chooser);

		// The reward is granted once, when the chooser is launched. The saved shareEvent flag
		// blocks repeats, and Setting then hides the share button.
		if (!Global.pData.shareEvent) {
			Global.pData.shareEvent = true;
			Global.GetRP (3);
			Global.bReserveShare = true;
			Setting ();
		}
	}

	/// <summary>
	/// Passed by ref to the native showAlertMessage function, so the field order must match the
	/// native side.
	/// </summary>
	public struct ConfigStruct
	{
		public string title;
		public string message;
	}
	public struct SocialSharingStruct
	{
		public string text;
		public string url;
		public string image;
		public string subject;
	}

	/// <summary>
	/// __Internal binds to code statically linked into the app rather than to a separate library.
	/// </summary>
	[DllImport ("__Internal")]
	private static extern void showAlertMessage(ref ConfigStruct conf);


	public static void CallSocialShare (string title, string message) {
		ConfigStruct conf = new ConfigStruct();
		conf.title = title;
		conf.message = message;
		showAlertMessage(ref conf);
	}

	[DllImport ("__Internal")]
	private static extern void showSocialSharing(ref SocialSharingStruct conf);

	public static void CallSocialShareAdvanced(string defaultTxt, string subject, string url, string img) {
		SocialSharingStruct conf = new SocialSharingStruct();
		conf.text = defaultTxt;
		conf.url = url;
		conf.image = img;
		conf.subject = subject;
		showSocialSharing(ref conf);
	}

	public void SelectLanguage(GameObject pressed)
	{
		// A button named other than ko or en leaves the language unchanged, but the method still
		// saves and reloads.
		switch (pressed.name) {
		case "ko":
			Global.Language = 0;
			break;
		case "en":
			Global.Language = 1;
			break;
		}

		PlayerPrefs.SetInt ("Language", Global.Language);
		Global.LoadStrings ();
		// Reloading MainScene makes every Start run again, so labels pick up the newly loaded
		// strings.
		SceneManager.LoadScene ("MainScene");
	}
}
