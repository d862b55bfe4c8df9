/*
 * Drives the settings popup through the test harness. Each test starts a fresh game and opens the
 * popup with OpenSettings. It then invokes the popup's handlers by name with Game.Call and asserts
 * on globals, PlayerPrefs and on-screen labels. Game.Printed captures what the game prints, so
 * that calls into store pages, sharing and Play Games can be checked as text.
 */
using UnityEngine;
using Xunit;

public class SettingsTests
{
	static Settings OpenSettings()
	{
		// Waits a tenth of a second of game time after opening, then returns the popup's Settings
		// component so tests can read its icons and child objects.
		Game.Call("UIManager.OpenSettings");
		Game.Wait(0.1f);
		return UIManager.uiManager.Popup_Settings.GetComponent<Settings>();
	}

	[Fact]
	public void SoundAndNotificationsFlipTheirFlagsPrefsAndIcons()
	{
		Game.Start();
		var s = OpenSettings();
		// Both toggles begin in their start-up state, which the asserts show to be sound on and
		// notifications on. One call each turns sound to muted and notifications to off.
		Game.Call("Settings.SoundOnOff");
		Game.Call("Settings.NotifyOnOff");
		Assert.True(Global.bMute);
		Assert.False(Global.SFX.enabled);
		Assert.False(UIManager.uiManager.GetComponent<AudioSource>().enabled);
		Assert.Equal("True", PlayerPrefs.GetString("Mute"));
		Assert.Equal("Icon_SoundOff", s.BGM.spriteName);
		Assert.False(Global.bNotify);
		Assert.Equal("False", PlayerPrefs.GetString("Notify"));
		Assert.Equal("Icon_NotiOff", s.Notify.GetComponent<UIButton>().normalSprite);
		// A second sound toggle turns sound back on, so effects are enabled again and the icon
		// returns to the sound-on sprite.
		Game.Call("Settings.SoundOnOff");
		Assert.True(Global.SFX.enabled);
		Assert.Equal("Icon_SoundOn", s.BGM.spriteName);
	}

	[Fact]
	public void ChoosingALanguageRebuildsTheMainSceneInIt()
	{
		Game.Start();
		OpenSettings();
		Game.Call("Settings.Language");
		// Selecting Korean is expected to store language index 0 and rebuild the main scene. The
		// wait lets the rebuild finish before any labels are read.
		Game.Call("Settings.SelectLanguage", "@ko");
		Game.Wait(0.1f);
		Assert.Equal(0, PlayerPrefs.GetInt("Language"));
		Assert.Equal("이즈리얼", Game.Label("txt_ChampName"));
		// The popup is opened again after the rebuild. Recommend_4, which is hidden after an
		// English start, is expected to show in this language.
		OpenSettings();
		Assert.Equal("사운드", Game.Label("txt_Settings0"));
		Assert.True(Game.Active("Recommend_4"));
	}

	[Fact]
	public void CloudSaveKeepsABackupThatLoadBringsBackAndLoadWithoutOneKeepsProgress()
	{
		Game.Start();
		OpenSettings();
		// A load before any save leaves progress alone: IP gained afterwards stays at 100, and no
		// notice is left after the 1.2-second wait.
		Game.Call("Settings.Load");
		Global.GetIP(100);
		Game.Wait(1.2f);
		Assert.False(Game.Active("Loading"));
		Assert.Equal(100, Global.pData.ip);
		Assert.Null(Game.Label("txt_notice"));

		Game.Call("Settings.Save");
		Assert.True(Game.Active("Loading"));
		Game.Wait(1.2f);
		Assert.False(Game.Active("Loading"));
		Assert.Equal("Your data has been saved.", Game.Label("txt_notice"));
		// Progress after the save reaches 100 + 400 = 500 IP, which the load must discard to
		// return to the saved 100.
		Global.GetIP(400);
		Game.Call("Settings.Load");
		Assert.True(Game.Active("Loading"));
		Game.Wait(1.2f);
		Assert.False(Game.Active("Loading"));
		Assert.Equal(100, Global.pData.ip);
		Assert.Equal("100", Game.Label("txt_IP"));
		Assert.Equal("Your data has been loaded.", Game.Label("txt_notice"));
		// After loading, the selected-champion global must be the very object held by the restored
		// data.
		Assert.Same(Global.pData.GetMySelectedChampion(0), Global.MySelectedChampion);
	}

	[Fact]
	public void RankingAndAchievementsGoToPlayGamesWhereNobodyIsSignedIn()
	{
		Game.Start();
		OpenSettings();
		string o = Game.Printed(() =>
		{
			Game.Call("Settings.Ranking");
			Game.Call("Settings.Achivement");
			// CheckMyTier(2000) returns 3 and prints the tier-3 achievement report with 10 as its
			// value.
			Assert.Equal(3, Game.Call("Global.CheckMyTier", 2000));
		});
		Assert.Contains("nobody is signed in (leaderboard)", o);
		Assert.Contains("nobody is signed in (achievements)", o);
		Assert.Contains("(achievement YOUR_ACHIEVEMENT_ID_TIER_3, 10)", o);
	}

	[Fact]
	public void RateAndFacebookOpenTheirPagesAndOnlyTheFirstSharePaysWithANoticeOnReturn()
	{
		Game.Start();
		var s = OpenSettings();
		string o = Game.Printed(() =>
		{
			Game.Call("Settings.Rating");
			Game.Call("Settings.Facebook");
			Game.Call("Settings.ShareGame");
		});
		Assert.Contains("open URL: market://details?id=com.Zalvovex.EzrealMirror2", o);
		Assert.Contains("open URL: https://www.facebook.com/Zalvovex/", o);
		Assert.Contains("currentActivity.startActivity(android.content.Intent.createChooser)", o);
		// A start gives 3 RP and the share pays 3 more, giving 6. The share event object is hidden
		// once it has paid.
		Assert.Equal(6, Global.pData.rp);
		Assert.False(s.shareEvent.activeSelf);
		// The reward notice only appears after focus is lost and regained.
		Engine.Focus(false);
		Engine.Focus(true);
		Assert.Equal("You received 3 RP!", Game.Label("txt_notice"));
		// A second share pays nothing, and the reserve-share flag stays cleared.
		Game.Call("Settings.ShareGame");
		Assert.Equal(6, Global.pData.rp);
		Assert.False(Global.bReserveShare);
	}

	[Fact]
	public void ARecommendedGameThatIsNotInstalledOpensItsStorePageAndPaysNothing()
	{
		Game.Start();
		OpenSettings();
		Assert.False(Game.Active("Recommend_4"));
		// Recommend_0 is not installed, so its button opens a store page and sets no flag. RP
		// stays at the start's 3.
		string o = Game.Printed(() => Game.Call("Recommend_0.GetDownload"));
		Assert.Contains("open URL: market://details?id=com.Brisavio.CoinHeroes", o);
		Assert.False(Global.pData.RecommendGame[0]);
		Assert.Equal(3, Global.pData.rp);

		// With 1 as its argument, GetInstallReward pays 20 RP once (3 + 20 = 23). The repeat call
		// only opens the store page.
		Game.Call("Recommend_1.GetInstallReward", 1);
		Assert.Equal(23, Global.pData.rp);
		Assert.Equal("You received 20 RP!", Game.Label("txt_notice"));
		o = Game.Printed(() => Game.Call("Recommend_1.GetInstallReward", 1));
		Assert.Contains("open URL: market://details?id=com.brisavio.stellarfox", o);
		Assert.Equal(23, Global.pData.rp);
	}
}
