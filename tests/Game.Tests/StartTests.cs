/*
 * Covers start-up, persistence and resume behaviour. SavedGame plays a fresh start, applies an
 * edit to the live player data, writes it as JSON to PlayerPrefs and returns the prefs file path.
 * StartFrom launches again with that file copied into the new data folder first, so the run begins
 * from the edited progress. Engine.Focus(false) and Engine.Focus(true) simulate leaving and
 * returning, which drives timers, notifications and the tamper check.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using Xunit;

public class StartTests
{
	// Plays a first start, lets edit change the saved progress, and returns the save file.
	static string SavedGame(Action<PlayerData> edit)
	{
		Game.Start();
		edit(Global.pData);
		// The edited data has to be serialized and flushed here, because StartFrom copies the file
		// from disk.
		PlayerPrefs.SetString("PlayerData", JsonUtility.ToJson(Global.pData));
		PlayerPrefs.Save();
		return Path.Combine(Application.persistentDataPath, "playerprefs.json");
	}

	const string Box = "UI Root/Camera/Home/RewardBox_0/";

	/// <summary>
	/// The callback copies the save into the directory handed to it, so the new run reads that
	/// progress.
	/// </summary>
	static void StartFrom(string save) => Game.Start(1, dir => File.Copy(save, Path.Combine(dir, "playerprefs.json")));

	[Fact]
	public void StartsIntoTheMainScreenWithTheDailyRewardAndEveryPanelShowsWithoutError()
	{
		string log = Game.Printed(() =>
		{
			Game.Start();
			Assert.Equal("MainScene", Game.Scene);
			Assert.Equal("Ezreal", Game.Label("txt_ChampName"));
			Assert.True(Game.Active("DailyReward"));
			Assert.Equal("3", Game.Label("txt_RP"));
			Game.Call("DailyReward.Yes");
			Assert.Equal("You received 3 RP!", Game.Label("txt_notice"));
			Game.Wait(2.1f);
			Assert.Null(Game.Label("txt_notice"));
			var ui = UIManager.uiManager;
			// Every tab and popup is opened in turn, so any exception or error logged while
			// showing them fails the asserts below.
			foreach (var tab in ui.Tabs.Reverse())
			{
				Game.Call("UIManager.MainMenu", "@" + tab.name);
				Game.Wait(0.1f);
			}
			foreach (var popup in new[] { ui.Popup_Settings, ui.PVPPopup, ui.PVP_Friend_Room, ui.Popup_ChampInfo, ui.Exit_Popup })
			{
				Global.OpenUI(popup);
				Game.Wait(0.1f);
				Global.ClosePopup(popup);
			}
		});
		Assert.DoesNotContain("Exception", log);
		Assert.DoesNotContain("Error", log);
		// the main camera on a screen wider than 9:16 keeps its base size (5 for the menu, 11.25 otherwise), zooming out on none
		Assert.Contains(GameObject.Find("Main Camera").GetComponent<Camera>().orthographicSize, new[] { 5f, 11.25f });

		// a device whose locale writes decimals with a comma reads the item tables as written
		CultureInfo culture = CultureInfo.CurrentCulture;
		// Counts are recorded so the rows appended by the extra LoadXML call can be removed
		// afterwards, leaving the global tables as other tests expect them.
		int items = Global.AllItem.Count, ad = Global.Item_Data_Origin[0].Count;
		// de-DE writes decimals with a comma. The finally block restores the culture even if
		// loading throws.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try { Global.LoadXML(0); }
		finally { CultureInfo.CurrentCulture = culture; }
		// The second appended row, at index ad + 1, must still read 0.03.
		Assert.Equal(0.03f, Global.Item_Data_Origin[0][ad + 1].lifesteal);
		Global.AllItem.RemoveRange(items, Global.AllItem.Count - items);
		Global.Item_Data_Origin[0].RemoveRange(ad, Global.Item_Data_Origin[0].Count - ad);
	}

	[Fact]
	public void ProgressIsSavedAndTheDailyRewardIsPaidOncePerDay()
	{
		// Saved with 700 IP and started again the same day: IP and the initial 3 RP carry over,
		// and the daily reward does not reopen.
		string save = SavedGame(d => Global.GetIP(700));
		StartFrom(save);
		Assert.Equal(700, Global.pData.ip);
		Assert.Equal(3, Global.pData.rp);
		Assert.False(Game.Active("DailyReward"));
	}

	[Fact]
	public void TimeAwayIsTakenOffTheTimersAndTheDailyRewardComesBackNextDay()
	{
		Game.Start();
		Global.pData.PlaceBox(0);
		Engine.Focus(false);
		// Moving PlayTime 20 minutes back while unfocused makes the resume count 20 minutes away.
		// That is more than the 15-minute box timer, so the box reads Open!.
		Global.pData.PlayTime -= TimeSpan.FromMinutes(20).Ticks;
		Engine.Focus(true);
		Game.Wait(0.1f);
		Assert.Equal("Open!", Game.Label(Box + "OpenText"));

		// A save a day old reopens the daily reward. The box is ready, and RP is expected at 6, 3
		// more than saved.
		StartFrom(SavedGame(d => { d.PlaceBox(0); d.PlayTime = DateTime.Now.AddDays(-1).Ticks; }));
		Assert.True(Game.Active("DailyReward"));
		Assert.Equal("Open!", Game.Label(Box + "OpenText"));
		Assert.Equal(6, Global.pData.rp);
	}

	[Fact]
	public void TimerLabelsCountDownAndNotificationsAreSentOnlyForBoxesWhenEnabled()
	{
		Game.Start();
		Global.pData.PlaceBox(0);
		Global.pData.rpCooltime = 600 * TimeSpan.TicksPerSecond;
		Game.Wait(2f);
		// After two seconds the 15-minute box label reads 00:14:5x and the 600-second RP cooldown
		// 09:5x.
		Assert.StartsWith("00:14:5", Game.Label(Box + "OpenText"));
		Assert.StartsWith("09:5", Game.Label("txt_GetFreeRP_3"));
		// Losing focus schedules exactly one notification, for the box and not for the RP
		// cooldown. Regaining focus clears it, and with bNotify off nothing is scheduled.
		Engine.Focus(false);
		Assert.Equal("보상 상자가 열렸습니다! 들어와서 확인하세요~", Assert.Single(NotificationHelper.Scheduled).Message);
		Engine.Focus(true);
		Assert.Empty(NotificationHelper.Scheduled);
		Global.bNotify = false;
		Engine.Focus(false);
		Assert.Empty(NotificationHelper.Scheduled);
	}

	[Fact]
	public void BackButtonClosesThePopupThenAsksToQuitAndYesQuits()
	{
		Game.Start();
		// The first Escape closes the daily reward, the second opens the exit prompt, and after it
		// is closed a third reopens it for ExitGame.
		Engine.HoldKey(KeyCode.Escape, 0.1f);
		Game.Wait(0.3f);
		Assert.False(Game.Active("DailyReward"));
		Engine.HoldKey(KeyCode.Escape, 0.1f);
		Game.Wait(0.3f);
		Assert.Equal("Quit the game?", Game.Label("txt_Exit"));
		Game.Call("UIManager.PopupClose", "@Exit_Popup");
		Assert.False(Game.Active("Exit_Popup"));
		Engine.HoldKey(KeyCode.Escape, 0.1f);
		Game.Wait(0.3f);
		Global.GetIP(50);
		Game.Call("UIManager.ExitGame");
		Assert.True(Application.isQuitting);
		// ExitGame must quit and write the save with the 50 IP. PlayerData is a JSON string inside
		// the prefs JSON, hence the escaped quote.
		Assert.Contains("ip\\\":50,", File.ReadAllText(Path.Combine(Application.persistentDataPath, "playerprefs.json")));
	}

	[Fact]
	public void ATamperedSaveShowsTheWarningWhenFocusReturns()
	{
		// An edited ai_win alone shows no warning on return, while an ai_rating of 1500 does.
		StartFrom(SavedGame(d => d.ai_win = 5));
		Engine.Focus(false);
		Engine.Focus(true);
		Assert.False(Game.Active("Popup_Warning(Clone)"));

		StartFrom(SavedGame(d => d.ai_rating = 1500));
		Engine.Focus(false);
		Engine.Focus(true);
		Assert.True(Game.Active("Popup_Warning(Clone)"));
	}
}
