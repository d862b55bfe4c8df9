/*
 * Drives ranked PVP against builds read from a local firebase.json or against an AI build, and
 * online rooms over PhotonNetwork whose second player the tests make join, send data and leave.
 * Stored writes the build file into the new data folder before the game loads it, and Search seeds
 * Random right before searching so the stored-or-AI draw repeats. RankedBattle carries a search
 * through accept into a started battle. OnlineBattle opens a room, fills in the other player's
 * properties, accepts, then spawns their champion and sends its SendMyInfo. Rating, IP and streak
 * are checked after each win or loss.
 */
using System;
using System.IO;
using System.Linq;
using Photon.Pun;
using UnityEngine;
using Xunit;

public class PvpTests
{
	/// <summary>
	/// Players[0] is this client's champion and Players[1] the other side, AI or remote; both are
	/// read on each use, so they follow the players of the current battle.
	/// </summary>
	static Player Me => GameEngine.Players[0];
	static Player Ai => GameEngine.Players[1];

	/// <summary>
	/// One stored build: champion 2, which the battle shows as Lucian, at level 5 with rating 1180
	/// and two items at levels 2 and 3; the first test reads these values back off the enemy.
	/// </summary>
	const string Rival = "{\"userid\":\"Rival\",\"champ_num\":2,\"champ_level\":5,\"rating\":1180,\"tier\":0,\"items_type\":[0,1],\"items_index\":[3,4],\"items_level\":[2,3],\"skills_level\":[1,1,1,1]}";

	// another player's build stored in every slot of tier 0, as firebase.json holds it
	static Action<string> Stored(string build) => dir => File.WriteAllText(Path.Combine(dir, "firebase.json"),
		"{\"UserData\":{\"0\":{" + string.Join(",", Enumerable.Range(0, 50).Select(n => "\"" + n + "\":" + build)) + "}}}");

	// opens the ranked popup and searches; the seed fixes the draws: the stored builds (not the game server), then the 1-in-5 AI build
	static void Search(int seed)
	{
		Game.Call("UIManager.OpenPVP");
		// Seeding after OpenPVP and right before SearchingPVP makes the search's draws depend only
		// on the seed; the 4.5 s wait lets the search reach a match.
		UnityEngine.Random.InitState(seed);
		Game.Call("Popup_PVP.SearchingPVP");
		Game.Wait(4.5f);
	}

	// a ranked search accepted as soon as it matches, through the loading panel (within 10 s each)
	static void RankedBattle()
	{
		// 1000 IP covers the 500 fee that each accepted match takes.
		Global.GetIP(1000);
		Search(1);
		// Polls in 0.1 s steps, at most 100 of them, so each wait gives up after 10 s and the
		// assert below reports a battle that never started.
		for (int i = 0; i < 100 && !Game.Active("Popup_MatchingPVP"); i++) Game.Wait(0.1f);
		Game.Call("btn_Accept.AcceptMatching");
		for (int i = 0; i < 100 && !(Game.Scene == "GameScene" && GameEngine.engine.bGameStart); i++) Game.Wait(0.1f);
		Assert.True(GameEngine.engine.bGameStart);
	}

	[Fact]
	public void RankedSearchMatchesTheStoredBuildUploadsMineAndAcceptStartsTheBattle()
	{
		Game.Start(1, Stored(Rival));
		Global.GetIP(2000);
		Search(3);

		Assert.True(Game.Active("Popup_MatchingPVP"));
		Assert.True(Global.bPlay_pvp_ai);
		Assert.Equal(new[] { 2, 5, 1180 }, new[] { Global.EnemyChampion.index, Global.EnemyChampion.level, Global.EnemyChampion.rating });
		Assert.Equal(3, Global.EnemyChampion.equip[1].level);
		string tree = File.ReadAllText(Path.Combine(Application.persistentDataPath, "firebase.json"));
		// Fifty Rival copies were stored and 49 remain, because one slot now holds this player's
		// uploaded build, whose userid begins with Player.
		Assert.Equal(49, tree.Split("Rival").Length - 1);
		Assert.Contains("\"userid\": \"Player", tree);

		Game.Call("btn_Accept.AcceptMatching");
		Game.Wait(0.5f);
		Assert.Equal("GameScene", Game.Scene);
		Assert.Equal(GameEngine.GameMode.PVP_AI, GameEngine.mode);
		// Accepting takes the 500 fee, so 2000 becomes 1500.
		Assert.Equal(1500, Global.pData.ip);
		Assert.Equal("Lv.5", Game.Label("Camera/pvp_loadPanel/load_info_1/txt_level"));
		// The loading panel shows the rival's level and the first entry of items_level, 2.
		Assert.Equal("2", Game.Label("Camera/pvp_loadPanel/load_info_1/txt_itemLevel0"));
		Assert.Equal(Player.CharacterType.Lucian, Ai.C_Type);
		Assert.True(Ai.bAI);
		Assert.False(Global.bSearchingPlayer);
	}

	[Fact]
	public void SearchNeedsTheFeeAndABrokenStoredBuildGivesTheAiBuild()
	{
		// Champion 99 does not exist, so the stored build cannot be used and the AI build is drawn
		// instead.
		Game.Start(1, Stored(Rival.Replace("\"champ_num\":2", "\"champ_num\":99")));
		Game.Call("UIManager.OpenPVP");
		Game.Call("Popup_PVP.SearchingPVP");
		// With no IP the search is refused with notice 26 and never starts.
		Assert.Contains(Global.Strings[26].text, Game.Notices());
		Assert.False(Global.bSearchingPlayer);
		Assert.False(Game.Active("Popup_MatchingPVP"));

		Global.GetIP(500);
		Search(3);
		Assert.True(Game.Active("Popup_MatchingPVP"));
		Assert.NotEqual(99, Global.EnemyChampion.index);
		// The AI build's rating lies within 10 of 1000.
		Assert.InRange(Global.EnemyChampion.rating, 990, 1010);
		Game.Call("btn_Decline.BreakMatching");
	}

	[Fact]
	public void DecliningTimingOutOrCancellingTheSearchEndsIt()
	{
		Game.Start();
		Global.GetIP(500);
		Search(3);
		// Declining clears the enemy, shows notice 37 and brings back the search button.
		Game.Call("btn_Decline.BreakMatching");
		Assert.False(Game.Active("Popup_MatchingPVP"));
		Assert.Null(Global.EnemyChampion);
		Assert.Contains(Global.Strings[37].text, Game.Notices());
		Assert.True(Game.Active("btn_Search"));

		Search(3);
		Assert.True(Game.Active("Popup_MatchingPVP"));
		// A match left unanswered closes after 10 s and ends the search.
		Game.Wait(10f);
		Assert.False(Game.Active("Popup_MatchingPVP"));
		Assert.False(Global.bSearchingPlayer);

		Game.Call("Popup_PVP.SearchingPVP");
		Game.Call("Popup_PVP.CancelPVP");
		Game.Wait(5f);
		Assert.False(Game.Active("Popup_MatchingPVP"));
		// None of the three searches was accepted, so all 500 IP remain.
		Assert.Equal(500, Global.pData.ip);
	}

	[Fact]
	public void RankedBattleLoadsBothBuildsAndWinsLossesMoveTheRatingByThePlacementRules()
	{
		Game.Start(2);
		RankedBattle();
		Assert.True(GameEngine.engine.pvp_loadPanel.GetComponent<TweenAlpha>().enabled);

		// placement win: +200 and the streak
		Game.Kill(1);
		Assert.True(Game.Active("Panel_Victory"));
		Assert.Equal("350", Game.Label("txt_ip"));
		// Each placement game lowers pvp_batch_remain by one: 7 here, 6 after the loss below.
		Assert.Equal(new[] { 1200, 7, 1, 1, 1 }, new[] { Global.pData.pvp_rating, Global.pData.pvp_batch_remain, Global.pData.pvp_batch_win, Global.pData.pvp_win, Global.pData.pvp_winningstreak });
		Game.Call("GameEngine.TempExit");
		Game.Wait(0.5f);
		Assert.Equal("MainScene", Game.Scene);
		// 1000 given, less the 500 fee, plus the 350 won, is 850.
		Assert.Equal(850, Global.pData.ip);

		// placement loss: no rating lost
		RankedBattle();
		Game.Kill(0);
		Assert.True(Game.Active("Panel_Defeat"));
		Assert.Equal("280", Game.Label("txt_ip"));
		// The loss keeps the rating at 1200 and resets the streak to 0.
		Assert.Equal(new[] { 1200, 6, 1, 0 }, new[] { Global.pData.pvp_rating, Global.pData.pvp_batch_remain, Global.pData.pvp_lose, Global.pData.pvp_winningstreak });
		Game.Call("GameEngine.TempExit");
		Game.Wait(0.5f);

		// after placement: a win adds 10 and the streak up to 30, a loss takes 10
		Global.pData.pvp_batch_remain = 0;
		// A streak of 40 gives only the 30 cap: 1200 + 10 + 30 is 1240, and the loss that follows
		// gives 1230.
		Global.pData.pvp_winningstreak = 40;
		RankedBattle();
		Game.Kill(1);
		Assert.Equal(1240, Global.pData.pvp_rating);
		Game.Call("GameEngine.TempExit");
		Game.Wait(0.5f);
		RankedBattle();
		Game.Kill(0);
		Assert.Equal(1230, Global.pData.pvp_rating);
		Game.Call("GameEngine.TempExit");
		Game.Wait(0.5f);

		// a search that goes to the game server opens a room; a player joins, then leaves: a placement win there adds 200 alone
		Global.pData.pvp_batch_remain = 5;
		Global.pData.pvp_winningstreak = 0;
		OnlineBattle(() =>
		{
			Game.Call("UIManager.OpenPVP");
			// Seed 4 sends this search to the game server, which opens a room instead of an AI
			// match.
			UnityEngine.Random.InitState(4);
			Game.Call("Popup_PVP.SearchingPVP");
			Game.Wait(0.2f);
			Assert.True(PhotonNetwork.InRoom && !Global.bPlay_pvp_ai);
		});
		Assert.True(GameEngine.mode == GameEngine.GameMode.PVP && GameEngine.engine.bGameStart && !Global.bFriendBattle);
		// The other player leaving mid-battle counts as a win for this one.
		PhotonNetwork.OtherPlayer(false);
		Game.Wait(0.1f);
		Assert.True(Game.Active("Panel_Victory"));
		Assert.Equal(new[] { 1430, 4 }, new[] { Global.pData.pvp_rating, Global.pData.pvp_batch_remain });
	}

	[Fact]
	public void LeavingTheAppMidBattleLetsTheEnemyCastWhileAway()
	{
		Game.Start(4);
		RankedBattle();
		// The AI is switched off so that only what happens while the app is away can change this
		// player's HP.
		Ai.enabled = false;
		int hp = Me.CurrentHP;

		// back within 3 s: nothing happened
		Engine.Focus(false);
		// Moving the recorded time back by 2 s of ticks makes the absence look 2 s long.
		Global.noneFocus_BattleTime -= 2 * TimeSpan.TicksPerSecond;
		Engine.Focus(true);
		Assert.False(Game.Active("NetworkLoading"));
		Assert.Equal(hp, Me.CurrentHP);

		// a minute and more away counts whole
		Engine.Focus(false);
		// 61 s away shows NetworkLoading, which is gone after 1.1 s, and the enemy's casts in that
		// time have cost HP.
		Global.noneFocus_BattleTime -= 61 * TimeSpan.TicksPerSecond;
		Engine.Focus(true);
		Assert.True(Game.Active("NetworkLoading"));
		Game.Wait(1.1f);
		Assert.False(Game.Active("NetworkLoading"));
		Assert.True(Me.CurrentHP < hp);
	}

	[Fact]
	public void FriendRoomConnectsOpensThePrivateRoomWaitsAndCancelLeaves()
	{
		Game.Start();
		Game.Call("UIManager.OpenFriendRoom");
		PVP_Friend friend = UIManager.uiManager.PVP_Friend_Room.GetComponent<PVP_Friend>();
		// The one-letter name "a" is refused with notice 123 before any connection is made.
		friend.txt_roomname.text = "a";
		Game.Call("PVP_Friend_Room.CreateFriendRoom");
		Assert.Contains(Global.Strings[123].text, Game.Notices());
		Assert.False(PhotonNetwork.IsConnected);

		// Set beforehand so the check below shows that creating a friend room clears it.
		Global.bPlay_pvp_ai = true;
		friend.txt_roomname.text = "room1";
		Game.Call("PVP_Friend_Room.CreateFriendRoom");
		// The room buttons hide at once; 0.2 s later the room exists with this client as master.
		Assert.False(friend.friend_buttons.activeSelf);
		Game.Wait(0.2f);
		Assert.True(PhotonNetwork.InRoom);
		Assert.Equal("room1", PhotonNetwork.CurrentRoom.Name);
		Assert.True(PhotonNetwork.IsMasterClient);
		Assert.True(Global.bFriendBattle && Global.bSearchingPlayer && !Global.bPlay_pvp_ai);
		Assert.True(friend.btn_Cancel.activeSelf);
		// A friend room waits for the friend without opening the match popup.
		Assert.False(Game.Active("Popup_MatchingPVP"));

		// Cancelling disconnects, ends the search, restores the buttons and shows notice 37.
		Game.Call("PVP_Friend_Room.MatchCancel");
		Game.Wait(0.1f);
		Assert.False(PhotonNetwork.IsConnected);
		Assert.False(Global.bSearchingPlayer);
		Assert.True(friend.friend_buttons.activeSelf && !friend.btn_Cancel.activeSelf);
		Assert.Contains(Global.Strings[37].text, Game.Notices());

		// The field still reads room1, so joining enters that room.
		Game.Call("PVP_Friend_Room.JoinFriendRoom");
		Game.Wait(0.2f);
		Assert.Equal("room1", PhotonNetwork.CurrentRoom.Name);
		Game.Call("PVP_Friend_Room.MatchCancel");
		Game.Wait(0.1f);
		Assert.False(PhotonNetwork.IsConnected);

		// a full server turns the player away
		PhotonNetwork.OtherPlayersOnline = 100;
		try
		{
			Game.Call("PVP_Friend_Room.CreateFriendRoom");
			Game.Wait(0.2f);
			Assert.False(PhotonNetwork.IsConnected);
			Assert.True(friend.friend_buttons.activeSelf);
			Assert.Contains(Global.Strings[124].text, Game.Notices());
		}
		finally { PhotonNetwork.OtherPlayersOnline = 0; }
	}

	// a friend room (or a ranked search that opens a room) that a second player joins as PUN delivers it: their build, then,
	// in GameScene, their champion and its SendMyInfo
	static void FriendBattle() => OnlineBattle(() =>
	{
		Game.Call("UIManager.OpenFriendRoom");
		UIManager.uiManager.PVP_Friend_Room.GetComponent<PVP_Friend>().txt_roomname.text = "room2";
		Game.Call("PVP_Friend_Room.CreateFriendRoom");
	});

	static void OnlineBattle(Action open)
	{
		open();
		Game.Wait(0.2f);
		// The other player joins carrying this client's own PrepareNetworkData, so their build
		// mirrors this player's.
		PhotonNetwork.OtherPlayer(true).CustomProperties = EZ_PhotonNetwork.ez_network.PrepareNetworkData();
		Game.Wait(0.1f);
		// Accepting, then 1.5 s for GameScene to load before their champion appears.
		Game.Call("btn_Accept.AcceptMatching");
		Game.Wait(1.5f);
		// Their champion is an Ezreal_1 instance with ViewID 2001, whose SendMyInfo registers it
		// as the other side; 6.5 s covers the loading panel up to the start of the battle.
		PhotonView theirs = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Ezreal_1")).GetComponent<PhotonView>();
		theirs.ViewID = 2001;
		theirs.RPC("SendMyInfo", RpcTarget.All, 2001, false);
		Game.Wait(6.5f);
	}

	[Fact]
	public void FriendBattleStartsMyChampionAtZeroHpDiesAndTheOtherLeavingWins()
	{
		Game.Start(6);
		// Printed captures console and log output for the whole setup, and no Exception may appear
		// in it.
		Assert.DoesNotContain("Exception", Game.Printed(FriendBattle));
		Assert.Equal(GameEngine.GameMode.PVP, GameEngine.mode);
		Assert.True(GameEngine.engine.bGameStart && Me.p_view.IsMine && Ai.p_view.ViewID == 2001);
		// their position arrives as PUN delivers it, and their champion walks there; mine goes out
		Vector3 start = Ai.transform.position;
		// A read stream carrying x - 3 and y stands for their sent position; within 1.5 s their
		// champion reaches it, to 3 decimals, facing left.
		Ai.GetComponent<Player_Network>().OnPhotonSerializeView(new PhotonStream(false, start.x - 3f, start.y), new PhotonMessageInfo());
		Game.Wait(1.5f);
		Assert.Equal(start.x - 3f, Ai.transform.position.x, 3);
		Assert.False(Ai.lookRight);
		PhotonStream mine = new PhotonStream(true);
		Me.GetComponent<Player_Network>().OnPhotonSerializeView(mine, new PhotonMessageInfo());
		// A writing stream receives this champion's x, then its y.
		Assert.Equal(new object[] { Me.transform.position.x, Me.transform.position.y }, new[] { mine.ReceiveNext(), mine.ReceiveNext() });
		Game.Call("Player_Q_Skill.OnPress", true);
		// Pressing Q in an online battle fires one of the Q bolts.
		Assert.Contains(Me.Q_List, b => b.activeSelf);
		Game.Kill(0);
		Assert.True(Me.bDead && Game.Active("Panel_Defeat"));

		// the winner leaves, then a new battle, which their leaving wins
		PhotonNetwork.OtherPlayer(false);
		Game.Call("GameEngine.TempExit");
		Game.Wait(0.5f);
		FriendBattle();
		PhotonNetwork.OtherPlayer(false);
		Game.Wait(0.1f);
		Assert.True(Game.Active("Panel_Victory"));
		Assert.False(PhotonNetwork.IsConnected);
	}

	[Fact]
	public void PlayerNetworkReceivesEveryRpcOnLoopback()
	{
		Game.Start(5);
		// Ezreal against Yasuo; the views are given IDs so that RPCs sent on them loop back to
		// these same objects.
		Game.SoloBattle(0, 6);
		PhotonView me = Me.GetComponent<PhotonView>(), ai = Ai.GetComponent<PhotonView>(), crab = GameEngine.engine.Creature.GetComponent<PhotonView>();
		me.ViewID = 1001;
		ai.ViewID = 1002;
		crab.ViewID = 1003;

		// The creature is cleared so that the crab's SendMyInfo, sent with true, can be seen
		// setting it again, while the AI's, sent with false, fills player_network[0].
		GameEngine.engine.Creature = null;
		ai.RPC("SendMyInfo", RpcTarget.All, 1002, false);
		crab.RPC("SendMyInfo", RpcTarget.AllViaServer, 1003, true);
		Assert.Same(ai, GameEngine.engine.player_network[0]);
		Assert.Same(crab.GetComponent<Creatures>(), GameEngine.engine.Creature);

		// SendSkill with skill 0 aimed upward and true as the fourth argument fires a Q bolt
		// marked critical; skill 2 starts the dash.
		me.RPC("SendSkill", RpcTarget.AllViaServer, 0, 0, new Vector2(0f, 1f), true, false, Me.transform.position);
		Assert.Contains(Me.Q_List, b => b.activeSelf && b.GetComponent<Bullet>().bCrit);
		me.RPC("SendSkill", RpcTarget.AllViaServer, 0, 2, Vector2.zero, false, false, Vector3.zero);
		Assert.True(Me.bDashing);

		// Item charges of 29 and 14 light the Stattik ready effect and the Deadman effect.
		me.RPC("ChargingItem", RpcTarget.AllViaServer, 0, 0, 29);
		me.RPC("ChargingItem", RpcTarget.AllViaServer, 0, 2, 14);
		Assert.True(Me.Stattik_ReadyEffect[0].activeSelf && Me.Deadman_Effect.activeSelf);
		// A Yasuo gauge value of 55 fills the bar to 0.55.
		ai.RPC("ChargingYasuoPassive", RpcTarget.AllViaServer, 1, 55f);
		Assert.Equal(0.55f, Ai.HP_Bar.Yasuo_Guage_Bar.fillAmount, 3);

		// Each crowd-control RPC for view 1002 sets its own flag, so all four hold at once.
		foreach (string cc in new[] { "Stun", "Root", "Airborne", "Charming" })
			ai.RPC(cc, RpcTarget.AllViaServer, 1002, 1.5f);
		Assert.True(Ai.bStuned && Ai.bRooted && Ai.bAirborne && Ai.bCharmed);

		// the other player's champion walks to the position its owner sent
		Ai.bAI = false;
		Ai.joystick = GameEngine.engine.Joysticks[1];
		Ai.GetComponent<Player_Network>().enabled = true;
		Game.Wait(2f);
		float x = Ai.transform.position.x;
		// Setting pvp_pos_x 3 units to the right makes it walk there within 1 s, to 2 decimals.
		Ai.pvp_pos_x = x + 3f;
		Game.Wait(1f);
		Assert.Equal(x + 3f, Ai.transform.position.x, 2);
	}
}
