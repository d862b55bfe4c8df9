/*
 * Runs one match scene, with the static mode choosing between a local AI duel, a Photon network
 * duel and a simulated network duel against an AI. Start builds the two Player objects and a
 * creature, either at once or through loading coroutines that set bGameStart only after both sides
 * exist. FixedUpdate then counts limitTime down in TimeSpan ticks and, when it runs out, zeroes
 * one player's HP so that CheckHP ends the match. GameResult takes the winning slot, updates the
 * rating and streak counters in Global.pData, rolls rewards through GetReward and animates the
 * experience bar. The exit and next buttons apply any deferred rating penalty, bank rewards
 * through Reward_Get and load the next scene. State is shared through the static fields mode,
 * engine and Players and through Global.
 */
using System;
using System.Collections;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

//Engine for Game
public class GameEngine : MonoBehaviour
{
    /// <summary>
    /// Indexed by player slot: the network code fills slot 0 with the master client's player and
    /// slot 1 with the other client's, and the wait loop polls the opponent's entry.
    /// </summary>
    public PhotonView[] player_network = new PhotonView[2];
    public PhotonView[] leblanc_illusion = new PhotonView[2];
    
    /// <summary>
    /// Static, so it keeps its value across scene loads and must be set before this scene starts;
    /// NextLevel's scene reload relies on this.
    /// </summary>
    public static GameMode mode;
    /// <summary>
    /// Assigned in Start, so other code can reach the running engine only after this scene's Start
    /// has run.
    /// </summary>
    public static GameEngine engine;
    /// <summary>
    /// Horizontal bounds, set in Start to ±18, used when WaitNetworkLoading places the enemy and
    /// the creature at a random x.
    /// </summary>
    public static float maxScreenSize;
    public static float minScreenSize;

    public UIButton[] Player_1_Skills;
    public UIButton[] Player_2_Skills;
    public UILabel[] Player_1_SkillCooltime;
    public UILabel[] Player_2_SkillCooltime;

    public Creatures Creature;

    public enum GameMode
    {
        Solo,
        PVP,
        PVP_AI,
    };

    /// <summary>
    /// Static pair of combatants; slot 0 spawns at the bottom (y = -6.5) and slot 1 at the top (y =
    /// 6.5) in the local modes.
    /// </summary>
    public static Player[] Players;

    public UIJoystick[] Joysticks;
    public GameObject[] Player_UI;
    public Transform[] Player_Aim;

    public bool bGameStart;
    public bool bGameOver;
    public bool bPause;

    public GameObject Win_Panel;
    public GameObject Lose_Panel;

    public GameObject Reward_Panel;
    public GameObject booking_Ad;
    public UILabel txt_boxName;
    public UISprite img_Box;

    public UILabel txt_ChampName;
    public UILabel txt_ChampLevel;
    public UILabel txt_ChampEXP;
    public UISprite img_EXPGuage;

    public UISprite img_portrait;

    public GameObject AI_BattlePanel;
    public BattlePanel_Status[] AI_Battle_Status;

    private string _myParticipantId;

    public int Enemy_ChampIndex;
    public int Enemy_SkinIndex;
    public int Enemy_Level;
    public int[] Enemy_SkillsLevel;
    public int[] Enemy_ItemTypes;
    public int[] Enemy_ItemIndex;
    public int[] Enemy_ItemLevels;

    public bool bContinued;

    public UILabel txt_continue;
    public UILabel txt_next;
    public UILabel txt_recall_1;
    public UILabel txt_recall_2;
    public UILabel txt_rewards;
    public UILabel txt_tips;
    public UILabel txt_Exit;
    public UILabel txt_Exit_Yes;
    public UILabel txt_Exit_No;
    public UILabel txt_RewardUp;

    public UILabel txt_Timer;

    public GameObject btn_Next;
    public GameObject btn_Exit_Win;
    public GameObject btn_Exit_Lose;

    public GameObject pvp_loadPanel;

    public PVP_LoadingInfo[] load_info;

    public GameObject Gold_Reward;

    public GameObject NetworkLoading;

    public int nSetEnemyDifficulty;
    /// <summary>
    /// Remaining match time in TimeSpan ticks (10,000,000 per second); Start sets 1,800,000,000,
    /// which is 180 seconds, shown as 03:00.
    /// </summary>
    public long limitTime;
    private bool pvp_start;

    /// <summary>
    /// Rating penalty worked out on a loss but applied later by TempExit, and only in Solo; 0 after
    /// a win.
    /// </summary>
    private int minus;
    /// <summary>
    /// Experience cap and value captured before GetEXP is applied, so AnimationGetExp can animate
    /// from the old amount to the new one.
    /// </summary>
    private float currentMaxEXP;
    private float currentEXP;

    public GameObject LevelUpEffect;

    public int reward_gold;
    public int reward_ip;
    /// <summary>
    /// 0 to 4 is a rolled box tier; 999 means no box, and Reward_Get skips box placement for that
    /// value.
    /// </summary>
    public int reward_boxTier;

    public UIGrid reward_grid;
    public UILabel txt_ip;
    public UILabel txt_gold;

    public GameObject box_Reward;
    public GameObject box_NotReward;

    public UIGrid notice_grid;
    public GameObject[] notice;
    public UILabel[] txt_notice;

    public UILabel txt_fullBox;
    public UILabel txt_noSlot;

    public GameObject btn_Continue;
    public GameObject btn_Upgrade;

    public GameObject Exit_Popup;
    public GameObject Popup_Pause;

    public UILabel txt_fps;

    /// <summary>
    /// Guards CalcOfflineTimeBattle so that only one WaitNetworkLoading coroutine runs at a time.
    /// </summary>
    public bool bLoadNetworkLoading;

    /// <summary>
    /// Resets shared state before the match: Global lists are cleared, this instance becomes the
    /// static engine, and any Players array left from an earlier scene is dropped before the
    /// mode-specific setup rebuilds it.
    /// </summary>
    void Start()
    {
        // The light version shows a gold reward instead of the reward grid, matching the
        // reward_gold path in GetReward and Reward_Get.
        if (Global.global.isLightVersion)
        {
            reward_grid.gameObject.SetActive(false);
            Gold_Reward.SetActive(true);
        }

        if (Global.bMute)
            GetComponent<AudioSource>().enabled = false;
        PlayerData.Save();
        Ads.HideBanner();

        Global.ListClear();

        Global.current_scene = Global.CurrentScene.Game;

        engine = this;

        minScreenSize = -18f;
        maxScreenSize = 18f;

        if (Players != null)
            Players = null;

        // The int overload of Random.Range excludes its maximum, so the difficulty is 1, 2, 3 or
        // 4; the entry cost is then charged through UseIP.
        if (mode == GameMode.PVP_AI) {
            nSetEnemyDifficulty = Random.Range(1, 5);
	        StartCoroutine(LoadAI_PVP());
	        Global.UseIP(Global.pvp_gold);
        }
        else if (mode == GameMode.PVP) {
	        GetComponent<AudioSource>().enabled = false;
	
	        load_info[0].c = Global.MyChampion;
	        load_info[0].isMe = true;
	        load_info[1].c = Global.EnemyChampion;
	        load_info[1].isMe = false;
	        pvp_loadPanel.SetActive(true);
	        StartCoroutine(WaitPlayer());
	
	        // No continue or next options in network play, so both exit buttons are centred on
	        // their panels.
	        btn_Continue.SetActive(false);
	        btn_Next.SetActive(false);
	        btn_Exit_Lose.transform.localPosition = Vector3.zero;
	        btn_Exit_Win.transform.localPosition = Vector3.zero;
        }
        else {
	        CreatePlayers();
	        CreateCreatures();
	
	        img_portrait.spriteName = "portrait_" + Players[0].C.index;
	
	        bGameStart = true;
        }

        SetStrings();

        // Set after the mode setup; FixedUpdate does nothing with it until bGameStart is true.
        limitTime = 1800000000;
    }

    /// <summary>
    /// Simulated network duel: the players are built locally, then a random load delay of 1 to 5
    /// seconds mimics matchmaking before the loading panel fades and the match starts.
    /// </summary>
    IEnumerator LoadAI_PVP()
    {
        CreatePlayers();
        CreateCreatures();

        GetComponent<AudioSource>().enabled = false;

        load_info[0].c = Global.MyChampion;
        load_info[0].isMe = true;
        load_info[1].c = Global.EnemyChampion;
        load_info[1].isMe = false;
        pvp_loadPanel.SetActive(true);

        btn_Continue.SetActive(false);
        btn_Next.SetActive(false);

        img_portrait.spriteName = "portrait_" + Players[0].C.index;

        btn_Exit_Lose.transform.localPosition = Vector3.zero;
        btn_Exit_Win.transform.localPosition = Vector3.zero;

        float loadtime = Random.Range(1f, 5f);
        yield return new WaitForSeconds(loadtime);

        Player_UI[0].SetActive(true);
        pvp_loadPanel.GetComponent<TweenAlpha>().enabled = true;
        
        if (!Global.bMute)
            GetComponent<AudioSource>().enabled = true;

        bGameStart = true;
    }

    public void DisablePanel()
    {
        pvp_loadPanel.SetActive(false);
    }

    /// <summary>
    /// Counts the match clock down only while bGameStart is true and limitTime is positive, so it
    /// stops for good once time is up or the match ends.
    /// </summary>
    void FixedUpdate()
    {
        if (bGameStart)
        {
            if (limitTime > 0)
            {
                // The tick count is formatted as minutes and seconds; for example 1,234,000,000
                // ticks is 123.4 seconds, shown as 02:03.
                TimeSpan t = TimeSpan.FromTicks(limitTime);
                txt_Timer.text = string.Format("{0:D2}:{1:D2}", t.Minutes, t.Seconds);

                

                // Both network modes subtract real elapsed time, converted from seconds to ticks
                // by the factor of 10,000,000.
                if (mode == GameMode.PVP || mode == GameMode.PVP_AI)
                {
                    limitTime -= (long)(Time.unscaledDeltaTime * 10000000f);
                }
                else
                {
                    // Solo divides deltaTime by timeScale, so the Pause value of 0.001 still
                    // leaves a nonzero step.
                    limitTime -= (long)((Time.deltaTime / Time.timeScale) * 10000000f);
                }
                
                // 300,000,000 ticks is 30 seconds, so the label turns red for the last half minute
                // while keeping its current alpha.
                if (limitTime < 300000000)
                    txt_Timer.color = new Color(1f, 0f, 0f, txt_Timer.alpha);
                else
                    txt_Timer.color = new Color(1f, 1f, 1f, txt_Timer.alpha);

                if (mode == GameMode.Solo)
                {
                    // In Solo, running out of time counts as a loss for the human player in slot
                    // 0.
                    if (limitTime < 0)
                    {
                        Players[0].CurrentHP = 0;
                        Players[0].CheckHP(false);
                    }
                }
                else if (mode == GameMode.PVP || mode == GameMode.PVP_AI)
                {
                    if (limitTime < 0)
                    {
                        // On timeout in a duel, the player with the lower HP fraction loses, and a
                        // tie goes to slot 0; for example 300/1000 = 0.3 against 200/500 = 0.4
                        // makes slot 0 the loser.
                        float gage_0 = (float)Players[0].CurrentHP / Players[0].MaxHP;
                        float gage_1 = (float)Players[1].CurrentHP / Players[1].MaxHP;
                        if (gage_0 >= gage_1)
                        {
                            Players[1].CurrentHP = 0;
                            Players[1].CheckHP(false);
                        }
                        else
                        {
                            Players[0].CurrentHP = 0;
                            Players[0].CheckHP(false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fills the scene's labels from fixed indexes into the Global.Strings table; the reward
    /// caption uses a different entry in the light version.
    /// </summary>
    void SetStrings()
    {
        txt_continue.text = Global.Strings[98].text;
        txt_next.text = Global.Strings[97].text;
        txt_recall_1.text = Global.Strings[96].text;
        txt_recall_2.text = Global.Strings[96].text;
        txt_rewards.text = Global.Strings[94].text;
        txt_tips.text = Global.Strings[103].text;
        txt_Exit.text = Global.Strings[104].text;
        txt_Exit_Yes.text = Global.Strings[101].text;
        txt_Exit_No.text = Global.Strings[102].text;
        txt_fullBox.text = Global.Strings[109].text;
        txt_noSlot.text = Global.Strings[108].text;

        if (Global.global.isLightVersion)
            txt_RewardUp.text = Global.Strings[143].text;
        else
            txt_RewardUp.text = Global.Strings[95].text;
    }

    #region Create Players
    /// <summary>
    /// Spawns both combatants locally for Solo and PVP_AI: slot 0 gets the selected champion,
    /// joystick 0 and layer 9, and slot 1 is AI-driven on layer 10. Any other mode leaves both
    /// slots null, so the shared setup after the switch needs one of these two modes.
    /// </summary>
    void CreatePlayers()
    {
        //Player Create
        Players = new Player[2];
        GameObject g1 = null;
        GameObject g2 = null;

        Player_UI[0].SetActive(false);
        Player_UI[1].SetActive(false);

        switch (mode)
        {
            case GameMode.Solo:
                g1 = Instantiate(Global.Characters[Global.pData.selected_champ]);
                Players[0] = g1.GetComponent<Player>();
                Players[0].transform.localScale = new Vector3(Players[0].transform.localScale.x, Players[0].transform.localScale.y, Players[0].transform.localScale.z);
                Players[0].gameObject.layer = 9;
                Players[0].joystick = Joysticks[0];
                Players[0].bAI = false;

                // In Solo the opponent is the stored AI champion from player data, which
                // GameResult and TempExit replace after each result.
                Global.EnemyChampion = Global.pData.AI;
                g2 = Instantiate(Global.Characters[Global.EnemyChampion.index]);
                Players[1] = g2.GetComponent<Player>();
                // The opponent takes its scale from slot 0's transform, not its own.
                Players[1].transform.localScale = new Vector3(Players[0].transform.localScale.x, Players[0].transform.localScale.y, Players[0].transform.localScale.z);
                Players[1].gameObject.layer = 10;
                Players[1].bAI = true;

                Player_UI[0].SetActive(true);
                break;

            case GameMode.PVP_AI:
                g1 = Instantiate(Global.Characters[Global.pData.selected_champ]);
                Players[0] = g1.GetComponent<Player>();
                Players[0].transform.localScale = new Vector3(Players[0].transform.localScale.x, Players[0].transform.localScale.y, Players[0].transform.localScale.z);
                Players[0].gameObject.layer = 9;
                Players[0].joystick = Joysticks[0];
                Players[0].bAI = false;

                g2 = Instantiate(Global.Characters[Global.EnemyChampion.index]);
                Players[1] = g2.GetComponent<Player>();
                Players[1].transform.localScale = new Vector3(Players[0].transform.localScale.x, Players[0].transform.localScale.y, Players[0].transform.localScale.z);
                Players[1].gameObject.layer = 10;
                Players[1].bAI = true;

                Player_UI[0].SetActive(true);
                break;
        }

        // Shared wiring: each player is set as the other's enemy, the AI remembers its start
        // position in ai_pos, and only slot 0 is marked downSide.
        Players[0].C = Global.MyChampion;
        Players[1].C = Global.EnemyChampion;
        Players[0].transform.position = new Vector3(0f, -6.50f, 0f);
        Players[1].transform.position = new Vector3(0f, 6.50f, 0f);
        Players[1].ai_pos = Players[1].transform.position;
        Players[0].enemy = Players[1];
        Players[0].Player_Index = 0;
        Players[1].enemy = Players[0];
        Players[1].Player_Index = 1;
        Players[0].downSide = true;

        Players[0].gameObject.SetActive(true);
        Players[1].gameObject.SetActive(true);
    }

    void SetPVPEnemy()
    {
    }

    /// <summary>
    /// Network start-up: each client instantiates its own champion through Photon, hidden until
    /// both are present, then polls every frame until the opponent's PhotonView appears in
    /// player_network. After that it waits 3 seconds, assigns layers, reactivates the objects and
    /// fades the loading panel.
    /// </summary>
    IEnumerator WaitPlayer()
    {
        Players = new Player[2];

        Player_UI[0].SetActive(false);
        Player_UI[1].SetActive(false);

        Photon.Realtime.Player enemy = PhotonNetwork.PlayerListOthers[0];
        string prefabName = string.Empty;
        // The prefab name is the champion name plus the skin number counted from 1, so index 2
        // with skin 0 gives "Lucian_1"; an index outside 0 to 6 leaves it empty.
        switch (Global.MyChampion.index)
        {
            case 0:
                prefabName = "Ezreal_" + (Global.MyChampion.skin + 1);
                break;
            case 1:
                prefabName = "Leblanc_" + (Global.MyChampion.skin + 1);
                break;
            case 2:
                prefabName = "Lucian_" + (Global.MyChampion.skin + 1);
                break;
            case 3:
                prefabName = "Kennen_" + (Global.MyChampion.skin + 1);
                break;
            case 4:
                prefabName = "Vayne_" + (Global.MyChampion.skin + 1);
                break;
            case 5:
                prefabName = "Ahri_" + (Global.MyChampion.skin + 1);
                break;
            case 6:
                prefabName = "Yasuo_" + (Global.MyChampion.skin + 1);
                break;
        }

        // The master owns slot 0 and also spawns the shared creature; both clients spawn at y =
        // -6.5 with downSide set, so each one's own champion starts at the bottom of its screen.
        if (PhotonNetwork.IsMasterClient)
        {
            var player = PhotonNetwork.Instantiate(prefabName, new Vector3(0f, -6.50f, 0f), Quaternion.identity, 0);
            player.SetActive(false);
            Players[0] = player.GetComponent<Player>();
            Players[0].C = Global.MyChampion;
            Players[0].Player_Index = 0;
            Players[0].transform.localScale = new Vector3(Players[0].transform.localScale.x, Players[0].transform.localScale.y, Players[0].transform.localScale.z);
            Players[0].gameObject.layer = 9;
            Players[0].joystick = Joysticks[0];
            Players[0].bAI = false;
            Players[0].downSide = true;
            player_network[0] = player.GetComponent<PhotonView>();

            // The int overload of Random.Range(0, 1) only returns 0, so the switch always picks
            // "RockCrab".
            int rand = Random.Range(0, 1);
            string creatureName = string.Empty;
            switch (rand)
            {
                case 0:
                    creatureName = "RockCrab";
                    break;
            }
            Creature = PhotonNetwork.Instantiate(creatureName, Vector3.zero, Quaternion.identity, 0).GetComponent<Creatures>();
            Creature.t_view = Creature.GetComponent<PhotonTransformView>();
            Creature.t_view.bCreature = true;
            Creature.gameObject.SetActive(false);
        }
        else
        {
            // The non-master takes slot 1 and announces its view ID to the others through the
            // "SendMyInfo" RPC, passing false for the creature flag.
            var player = PhotonNetwork.Instantiate(prefabName, new Vector3(0f, -6.50f, 0f), Quaternion.identity, 0);
            player.SetActive(false);
            Players[1] = player.GetComponent<Player>();
            Players[1].C = Global.MyChampion;
            Players[1].Player_Index = 1;
            Players[1].transform.localScale = new Vector3(Players[1].transform.localScale.x, Players[1].transform.localScale.y, Players[1].transform.localScale.z);
            Players[1].joystick = Joysticks[0];
            Players[1].bAI = false;
            Players[1].downSide = true;
            player_network[1] = player.GetComponent<PhotonView>();
            player_network[1].RPC("SendMyInfo", RpcTarget.Others, player_network[1].ViewID, false);
        }

        while (!bGameStart)
        {
            if (PhotonNetwork.IsMasterClient)
            {
                // The master proceeds once slot 1 has been filled, then binds the remote player to
                // joystick 1 and sends the creature's view first (with the flag set true), then
                // its own player's.
                if (player_network[1] != null)
                {
                    Players[0] = player_network[0].gameObject.GetComponent<Player>();
                    Players[1] = player_network[1].gameObject.GetComponent<Player>();
                    Players[1].C = Global.EnemyChampion;
                    Players[1].enemy = Players[0];
                    Players[1].joystick = Joysticks[1];
                    Players[1].Player_Index = 1;
                    Players[1].bAI = false;
                    Players[0].enemy = Players[1];

                    Player_Aim[0].gameObject.SetActive(true);
                    Player_Aim[1].gameObject.SetActive(false);

                    img_portrait.spriteName = "portrait_" + Players[0].C.index;

                    // The creature's info is sent before the player's, so the other client
                    // receives both before it sees slot 0 filled.
                    Creature.GetComponent<PhotonView>().RPC("SendMyInfo", RpcTarget.Others, Creature.GetComponent<PhotonView>().ViewID, true);

                    player_network[0].RPC("SendMyInfo", RpcTarget.Others, player_network[0].ViewID, false);

                    bGameStart = true;
                    Debug.Log("client come in");
                }
            }
            else
            {
                // The client mirrors the master: the remote slot 0 gets the enemy champion data
                // and joystick 1, and only this client's aim marker, in slot 1, is shown.
                if (player_network[0] != null)
                {
                    Players[0] = player_network[0].gameObject.GetComponent<Player>();
                    Players[1] = player_network[1].gameObject.GetComponent<Player>();
                    Players[0].C = Global.EnemyChampion;
                    Players[0].enemy = Players[1];
                    Players[0].joystick = Joysticks[1];
                    Players[0].Player_Index = 0;
                    Players[0].bAI = false;
                    Players[1].enemy = Players[0];

                    Player_Aim[0].gameObject.SetActive(false);
                    Player_Aim[1].gameObject.SetActive(true);

                    img_portrait.spriteName = "portrait_" + Players[1].C.index;

                    bGameStart = true;
                    Debug.Log("master come in");
                }
            }
            yield return null;
        }

        // Realtime waits are used so that the start-up delay does not depend on timeScale.
        yield return new WaitForSecondsRealtime(3.0f);

        Players[0].gameObject.layer = 9;
        Players[1].gameObject.layer = 10;
        // Both players and the creature are deactivated and then activated again after the layers
        // are set, so they come back on their final layers.
        Players[0].gameObject.SetActive(false);
        Players[1].gameObject.SetActive(false);

        Creature.gameObject.SetActive(false);
        Creature.gameObject.SetActive(true);
        Players[0].gameObject.SetActive(true);
        Players[1].gameObject.SetActive(true);
        Player_UI[0].SetActive(true);

        yield return new WaitForSecondsRealtime(1.0f);

        pvp_loadPanel.GetComponent<TweenAlpha>().enabled = true;

        if (!Global.bMute)
            GetComponent<AudioSource>().enabled = true;
    }

    /// <summary>
    /// Spawns the local creature at the origin; the int overload of Random.Range(0, 1) only gives
    /// 0, so Global.Creatures[0] is used.
    /// </summary>
    void CreateCreatures()
    {
        int index = Random.Range(0, 1);
        Creature = Instantiate(Global.Creatures[index]).GetComponent<Creatures>();
        Creature.transform.position = Vector3.zero;
        Creature.transform.localScale = Vector3.one;
        Creature.gameObject.SetActive(true);
    }
    #endregion

    /// <summary>
    /// Rolls an integer from 0 to 99 and succeeds when it is below crit, so crit 25 succeeds for 25
    /// of the 100 values; crit 0 or less never succeeds and 100 or more always does.
    /// </summary>
    public static bool CalculateCritical(int crit)
    {
        int rand = Random.Range(0, 100);
        if (rand < crit)
            return true;
        else
            return false;
    }

    #region Game Result
    /// <summary>
    /// Ends the match for the given winning slot and picks the branch by mode and by friend battle.
    /// Ranked games change the rating and streak counters and grant experience unless bContinued is
    /// set. Friend battles only show the outcome, with no rating change and no experience.
    /// </summary>
    public void GameResult(int winPlayer)
    {
        // Open popups such as the pause menu are closed and timeScale is restored, so the result
        // screens run at normal speed.
        if (Global.loadedObject.Count > 0)
        {
            Global.CloseAllPopup();
            Time.timeScale = 1.0f;
        }

        bGameStart = false;
        bGameOver = true;

        notice[0].SetActive(false);
        notice[1].SetActive(false);
        notice[3].SetActive(false);

        // A dead player's HP is pinned at 0 and its coroutines are stopped, so no pending effect
        // runs after the result.
        if (Players[0].bDead)
        {
            Players[0].CurrentHP = 0;
            Players[0].HP_Bar.HPStatus(false);
            Players[0].StopAllCoroutines();
        }
        if (Players[1].bDead)
        {
            Players[1].CurrentHP = 0;
            Players[1].HP_Bar.HPStatus(false);
            Players[1].StopAllCoroutines();
        }

        if (mode == GameMode.PVP_AI)
        {
            notice[2].SetActive(false);
            if (!Global.bFriendBattle)
            {
                if (winPlayer == 0)
                {
                    GetReward(true);

                    minus = 0;

                    // Simulated duel win: the streak bonus is capped at 30; during placement games
                    // (pvp_batch_remain > 0) the gain is 200 plus the streak, otherwise 10 plus
                    // the streak, so a streak of 5 gives +15.
                    int streak = Global.pData.pvp_winningstreak;
                    if (streak > 30)
                        streak = 30;

                    if (Global.pData.pvp_batch_remain > 0)
                    {
                        Global.pData.pvp_rating += (200 + streak);
                        Global.pData.pvp_batch_remain--;
                        Global.pData.pvp_batch_win++;
                    }
                    else
                        Global.pData.pvp_rating += (10 + streak);

                    Global.pData.pvp_win++;
                    Global.pData.pvp_winningstreak++;

                    Global.sb.Remove(0, Global.sb.Length);
                    txt_notice[1].text = Global.sb.AppendFormat(Global.Strings[54].text, Global.pData.pvp_winningstreak).ToString();

                    SoundManager.PlaySound(Global.SFX, 62);
                    Global.OpenUI(Win_Panel);
                }
                else
                {
                    GetReward(false);

                    // minus grows by 1 per 1000 rating (2500 gives 12), but the pvp_rating drop
                    // here is a flat 10, and only once placement games are used up.
                    minus = (10 + (int)(Global.pData.pvp_rating * 0.001f));

                    if (Global.pData.pvp_batch_remain <= 0)
                        Global.pData.pvp_rating -= 10;
                    else
                        Global.pData.pvp_batch_remain--;

                    Global.pData.pvp_lose++;
                    Global.pData.pvp_winningstreak = 0;

                    SoundManager.PlaySound(Global.SFX, 63);
                    Global.OpenUI(Lose_Panel);

                }

                // Experience is captured, then GetEXP(30) is applied and the bar animates from the
                // old to the new value; bContinued skips this block.
                if (!bContinued)
                {
                    txt_ChampLevel.text = "Lv." + Global.MySelectedChampion.level;
                    currentEXP = Global.MySelectedChampion.exp;
                    currentMaxEXP = Global.MySelectedChampion.CheckNeedEXP();
                    Global.MySelectedChampion.GetEXP(30);
                    txt_ChampName.text = Global.ChampName[Global.MySelectedChampion.index].text;

                    StartCoroutine(AnimationGetExp());
                }

                Global.OpenUI(Reward_Panel);
                notice_grid.enabled = true;
            }
            else
            {
                txt_ChampLevel.text = "Lv." + Global.MySelectedChampion.level;
                currentEXP = Global.MySelectedChampion.exp;
                currentMaxEXP = Global.MySelectedChampion.CheckNeedEXP();
                txt_ChampName.text = Global.ChampName[Global.MySelectedChampion.index].text;
                btn_Upgrade.SetActive(false);

                GetReward(false);
                // Friend battles decide win or loss by whether this client owns the winning slot's
                // PhotonView.
                if (player_network[winPlayer].IsMine)
                {
                    SoundManager.PlaySound(Global.SFX, 62);
                    Global.OpenUI(Win_Panel);
                }
                else
                {
                    SoundManager.PlaySound(Global.SFX, 63);
                    Global.OpenUI(Lose_Panel);

                }
                Global.OpenUI(Reward_Panel);
                notice_grid.enabled = true;
            }
        }
        else if (mode == GameMode.PVP)
        {
            notice[2].SetActive(false);
            if (!Global.bFriendBattle)
            {
                if (player_network[winPlayer].IsMine)
                {
                    GetReward(true);

                    minus = 0;

                    // Network win: the streak bonus is five per win capped at 50, so a streak of 4
                    // gives 20, a normal gain of 30, or 220 during placement.
                    int streak = Global.pData.pvp_winningstreak * 5;
                    if (streak > 50)
                        streak = 50;

                    if (Global.pData.pvp_batch_remain > 0)
                    {
                        Global.pData.pvp_rating += (200 + streak);
                        Global.pData.pvp_batch_remain--;
                        Global.pData.pvp_batch_win++;
                    }
                    else
                        Global.pData.pvp_rating += (10 + streak);

                    Global.pData.pvp_win++;
                    Global.pData.pvp_winningstreak++;

                    Global.sb.Remove(0, Global.sb.Length);
                    txt_notice[1].text = Global.sb.AppendFormat(Global.Strings[54].text, Global.pData.pvp_winningstreak).ToString();

                    SoundManager.PlaySound(Global.SFX, 62);
                    Global.OpenUI(Win_Panel);
                }
                else
                {
                    GetReward(false);

                    minus = (10 + (int)(Global.pData.pvp_rating * 0.001f));

                    if (Global.pData.pvp_batch_remain <= 0)
                        Global.pData.pvp_rating -= 10;
                    else
                        Global.pData.pvp_batch_remain--;

                    Global.pData.pvp_lose++;
                    Global.pData.pvp_winningstreak = 0;

                    SoundManager.PlaySound(Global.SFX, 63);
                    Global.OpenUI(Lose_Panel);

                }

                if (!bContinued)
                {
                    txt_ChampLevel.text = "Lv." + Global.MySelectedChampion.level;
                    currentEXP = Global.MySelectedChampion.exp;
                    currentMaxEXP = Global.MySelectedChampion.CheckNeedEXP();
                    Global.MySelectedChampion.GetEXP(30);
                    txt_ChampName.text = Global.ChampName[Global.MySelectedChampion.index].text;

                    StartCoroutine(AnimationGetExp());
                }

                Global.OpenUI(Reward_Panel);
                notice_grid.enabled = true;
            }
            else
            {
                txt_ChampLevel.text = "Lv." + Global.MySelectedChampion.level;
                currentEXP = Global.MySelectedChampion.exp;
                currentMaxEXP = Global.MySelectedChampion.CheckNeedEXP();
                txt_ChampName.text = Global.ChampName[Global.MySelectedChampion.index].text;
                btn_Upgrade.SetActive(false);

                GetReward(false);
                if (player_network[winPlayer].IsMine)
                {
                    SoundManager.PlaySound(Global.SFX, 62);
                    Global.OpenUI(Win_Panel);
                }
                else
                {
                    SoundManager.PlaySound(Global.SFX, 63);
                    Global.OpenUI(Lose_Panel);
                }
                Global.OpenUI(Reward_Panel);
                notice_grid.enabled = true;
            }
        }
        else
        {
            // Solo: notice 2 is shown only in farming mode.
            if (Global.bFarmingMode)
            {
                notice[2].SetActive(true);
                txt_notice[2].text = Global.Strings[116].text;
            }
            else
                notice[2].SetActive(false);

            if (winPlayer == 0)
            {
                GetReward(true);

                minus = 0;

                if (mode == GameMode.Solo)
                {
                    if (!Global.bFarmingMode)
                    {
                        // Ranked Solo win: the streak bonus is capped at 10, and the next AI
                        // opponent is rolled at random from the base champions for the new rating.
                        int streak = Global.pData.ai_winningstreak;
                        if (streak > 10)
                            streak = 10;

                        Global.pData.ai_rating += (10 + streak);
                        Global.pData.ai_win += 1;
                        Global.pData.ai_winningstreak += 1;

                        int index = Random.Range(0, Global.Champion_Base.Count);
                        Global.pData.AI = Global.SetAI(index, Global.pData.ai_rating);
                    }
                    else
                    {
                        // Farming mode rates the next AI at 1000 + 100 per level plus an int from
                        // -50 to 49; level 5 gives 1450 to 1549.
                        Global.MySelectedChampion.farming_mmr = 1000 + Global.MySelectedChampion.level * 100 + Random.Range(-50, 50);
                        int index = Random.Range(0, Global.Champion_Base.Count);
                        Global.pData.AI = Global.SetAI(index, Global.MySelectedChampion.farming_mmr);
                    }

                    Global.sb.Remove(0, Global.sb.Length);
                    txt_notice[1].text = Global.sb.AppendFormat(Global.Strings[54].text, Global.pData.ai_winningstreak).ToString();

                    SoundManager.PlaySound(Global.SFX, 62);
                    if (!Global.bFarmingMode)
                        notice[1].SetActive(true);
                    Global.OpenUI(Win_Panel);
                }

            }
            else
            {
                GetReward(false);

                if (mode == GameMode.Solo)
                {
                    // Only the penalty is recorded here; TempExit subtracts it from the rating
                    // when the player leaves.
                    minus = (10 + (int)(Global.pData.ai_rating * 0.001f));
                    SoundManager.PlaySound(Global.SFX, 63);
                    Global.OpenUI(Lose_Panel);
                }
            }

            if (!bContinued)
            {
                txt_ChampLevel.text = "Lv." + Global.MySelectedChampion.level;
                currentEXP = Global.MySelectedChampion.exp;
                currentMaxEXP = Global.MySelectedChampion.CheckNeedEXP();
                // Experience is 30 plus the level gap when the opponent is higher; enemy level 8
                // against own level 5 gives 33, and a lower enemy gives 30.
                int exp_delta = Players[1].C.level - Players[0].C.level;
                if (exp_delta <= 0)
                    exp_delta = 0;
                Global.MySelectedChampion.GetEXP(30 + exp_delta);
                txt_ChampName.text = Global.ChampName[Global.MySelectedChampion.index].text;
                StartCoroutine(AnimationGetExp());
            }

            Global.OpenUI(Reward_Panel);
            notice_grid.enabled = true;
        }
    }

    /// <summary>
    /// Waits 3 real seconds, clears the matchmaking state and leaves the Photon room if still
    /// connected.
    /// </summary>
    IEnumerator Auto_EndLeave()
    {
        yield return new WaitForSecondsRealtime(3.0f);

        Global.bSearchingPlayer = false;
        Global.EnemyChampion = null;

        if (PhotonNetwork.IsConnected)
        {
            EZ_PhotonNetwork.ez_network.LeaveRoom();
        }
    }

    /// <summary>
    /// Animates the bar from the captured experience to the champion's current experience. A lower
    /// current value means GetEXP wrapped over a level, so the bar first climbs to the old cap at
    /// 0.5 per frame, fires the level-up notice and restarts from 0 before easing up to the new
    /// value.
    /// </summary>
    IEnumerator AnimationGetExp()
    {
        img_EXPGuage.fillAmount = currentEXP / currentMaxEXP;
        yield return new WaitForSeconds(0.5f);

        while (currentEXP != Global.MySelectedChampion.exp)
        {
            // Lerp with a deltaTime factor covers a fraction of the remaining gap each frame, so
            // the bar slows as it nears the target.
            if (currentEXP < Global.MySelectedChampion.exp)
                currentEXP = Mathf.Lerp(currentEXP, Global.MySelectedChampion.exp, (1f) * Time.deltaTime);
            else if (currentEXP > Global.MySelectedChampion.exp && img_EXPGuage.fillAmount < 1f)
            {
                currentEXP = Mathf.MoveTowards(currentEXP, currentMaxEXP, 0.5f);
                // The level-up effect is skipped at the level limit, and the effect object is
                // switched off and on so that it replays.
                if (Global.MySelectedChampion.level < Global.limitlevel && currentEXP == currentMaxEXP)
                {
                    SoundManager.PlaySound(Global.SFX, 40);
                    LevelUpEffect.SetActive(false);
                    LevelUpEffect.SetActive(true);
                    txt_notice[0].text = Global.Strings[99].text;
                    notice[0].SetActive(true);

                    txt_ChampLevel.text = "Lv." + Global.MySelectedChampion.level;

                    currentEXP = 0;

                    NoticeSkillLevelUp();

                    notice_grid.enabled = true;
                }
            }
            img_EXPGuage.fillAmount = currentEXP / currentMaxEXP;
            yield return null;
        }
    }

    /// <summary>
    /// Light version only: on reaching certain levels, announces that a skill can be upgraded if
    /// its data allows it. Levels 1, 4, 8, 11 and 15 map to skill 0; 2, 5, 9, 13 and 16 to skill 1;
    /// 3, 7, 10, 14 and 17 to skill 2; 6, 12 and 18 to skill 3.
    /// </summary>
    void NoticeSkillLevelUp()
    {
        if (!Global.global.isLightVersion)
            return;

        Global.sb.Remove(0, Global.sb.Length);

        switch (Global.MySelectedChampion.level)
        {
            case 1:
            case 4:
            case 8:
            case 11:
            case 15:
                if (Global.Skill_Data[Global.MySelectedChampion.index][0].available_upgrade)
                {
                    // Skill names are stored four per champion, so champion 2's slot 1 is
                    // SkillName[9].
                    txt_notice[3].text = Global.sb.AppendFormat(Global.Strings[152].text, Global.SkillName[Global.MySelectedChampion.index * 4].text).ToString();
                    notice[3].SetActive(true);
                }
                break;
            case 2:
            case 5:
            case 9:
            case 13:
            case 16:
                if (Global.Skill_Data[Global.MySelectedChampion.index][1].available_upgrade)
                {
                    txt_notice[3].text = Global.sb.AppendFormat(Global.Strings[152].text, Global.SkillName[Global.MySelectedChampion.index * 4 + 1].text).ToString();
                    notice[3].SetActive(true);
                }
                break;
            case 3:
            case 7:
            case 10:
            case 14:
            case 17:
                if (Global.Skill_Data[Global.MySelectedChampion.index][2].available_upgrade)
                {
                    txt_notice[3].text = Global.sb.AppendFormat(Global.Strings[152].text, Global.SkillName[Global.MySelectedChampion.index * 4 + 2].text).ToString();
                    notice[3].SetActive(true);
                }
                break;
            case 6:
            case 12:
            case 18:
                if (Global.Skill_Data[Global.MySelectedChampion.index][3].available_upgrade)
                {
                    txt_notice[3].text = Global.sb.AppendFormat(Global.Strings[152].text, Global.SkillName[Global.MySelectedChampion.index * 4 + 3].text).ToString();
                    notice[3].SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// Works out the currency and box shown on the reward panel; Reward_Get banks them later.
    /// Network friend battles give 0 IP; the light version gives gold in Solo and skips the box
    /// roll.
    /// </summary>
    public void GetReward(bool win)
    {
        if (win)
        {
            int boxAdd = 0;
            if (mode == GameMode.Solo)
            {
                // Solo win IP is 100 plus 5% of the AI rating (1200 gives 160), and every 10
                // rating points above 1000 adds 1 to boxAdd (1200 gives 20).
                if (!Global.global.isLightVersion)
                    reward_ip = 100 + (int)(Global.pData.ai_rating * 0.05f);
                else
                    reward_gold = 100;

                if (Global.pData.ai_rating > 1000)
                    boxAdd = (Global.pData.ai_rating - 1000) / 10;
            }
            else if (mode == GameMode.PVP || mode == GameMode.PVP_AI)
            {
                if (!Global.bFriendBattle)
                {
                    // Ranked network wins give 200 plus 15% of the PVP rating, and boxAdd grows by
                    // 1 per 7 points above 1000.
                    reward_ip = 200 + (int)(Global.pData.pvp_rating * 0.15f);

                    if (Global.pData.pvp_rating > 1000)
                        boxAdd = (int)((Global.pData.pvp_rating - 1000) / 7f);
                }
                else
                    reward_ip = 0;
            }

            if (!Global.global.isLightVersion)
            {
                // A box is rolled only if player data has an empty box slot; otherwise the tier is
                // the 999 marker and the no-slot notice is shown.
                if (Global.pData.CheckEmptyBox())
                {
                    box_Reward.SetActive(true);
                    box_NotReward.SetActive(false);

                    // Roll out of 10000 with thresholds raised by boxAdd; with boxAdd 20, values 0
                    // to 29 give tier 4, 30 to 339 tier 3, 340 to 1059 tier 2, 1060 to 3079 tier
                    // 1, and anything higher leaves tier 0.
                    int rand = Random.Range(0, 10000);
                    reward_boxTier = 0;

                    if (rand < (10 + boxAdd))
                        reward_boxTier = 4;
                    else if (rand >= (10 + boxAdd) && rand < (300 + boxAdd * 2))
                        reward_boxTier = 3;
                    else if (rand >= (300 + boxAdd * 2) && rand < (1000 + boxAdd * 3))
                        reward_boxTier = 2;
                    else if (rand >= (1000 + boxAdd * 3) && rand < (3000 + boxAdd * 4))
                        reward_boxTier = 1;
                }
                else
                {
                    reward_boxTier = 999;
                    box_Reward.SetActive(false);
                    box_NotReward.SetActive(true);
                }

                SettingBox(reward_boxTier);
            }
        }
        else
        {
            // Losses never give a box, and both box displays are hidden.
            reward_boxTier = 999;
            box_NotReward.SetActive(false);
            box_Reward.SetActive(false);

            if (mode == GameMode.Solo)
            {
                if (!Global.global.isLightVersion)
                    reward_ip = 100 + (int)(Global.pData.ai_rating * 0.05f);
                else
                    reward_gold = 50;
            }
            else if (mode == GameMode.PVP || mode == GameMode.PVP_AI)
            {
                // A ranked network loss gives 100 plus 15% of the rating, half the win base of
                // 200.
                if (!Global.bFriendBattle)
                    reward_ip = 100 + (int)(Global.pData.pvp_rating * 0.15f);
                else
                    reward_ip = 0;
            }
        }

        reward_grid.enabled = true;

        txt_ip.text = reward_ip.ToString();
        txt_gold.text = reward_gold.ToString();
    }

    /// <summary>
    /// Tiers 0 to 5 use the matching box name; any other value, such as the 999 marker, uses the
    /// generic string. The sprite name is built from the tier as is, so 999 gives "box_999".
    /// </summary>
    public void SettingBox(int tier)
    {
        switch (tier)
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
                txt_boxName.text = Global.BoxName[tier].text;
                break;
            default:
                txt_boxName.text = Global.Strings[57].text;
                break;
        }

        img_Box.spriteName = "box_" + tier;
    }

    public void ContinueGame()
    {
        Global.ads.ShowReward(3);
    }

    public void BoxUpgrade()
    {
        Global.ads.ShowReward(2);
    }

    /// <summary>
    /// Places the rolled box if a slot is still free, then banks gold in the light version or IP
    /// otherwise, and saves player data.
    /// </summary>
    void Reward_Get()
    {
        if (reward_boxTier != 999)
        {
            if (Global.pData.CheckEmptyBox())
            {
                Global.pData.PlaceBox(reward_boxTier);
            }
        }

        if (Global.global.isLightVersion)
            Global.GetIP(reward_gold);
        else
            Global.GetIP(reward_ip);

        PlayerData.Save();

    }
    #endregion

    public void PopupClose(GameObject popup)
    {
        Global.ClosePopup(popup);
    }

    /// <summary>
    /// During a match this only opens the confirmation popup. Whenever bGameStart is false, it
    /// leaves at once: outside friend battles that counts as a loss, with the same counter updates
    /// as a lost ranked duel.
    /// </summary>
    public void OpenExitPopup()
    {
        if (bGameStart)
            Global.OpenUI(Exit_Popup);
        else
        {
            if (!Global.bFriendBattle)
            {
                minus = (10 + (int)(Global.pData.pvp_rating * 0.001f));

                if (Global.pData.pvp_batch_remain > 0)
                    Global.pData.pvp_batch_remain--;
                else
                    Global.pData.pvp_rating -= 10;

                Global.pData.pvp_lose++;
                Global.pData.pvp_winningstreak = 0;
            }

            if (PhotonNetwork.IsConnected)
            {
                EZ_PhotonNetwork.ez_network.LeaveRoom();
            }

            SceneManager.LoadScene("MainScene");
            Global.ads.ShowInter();
        }
    }

    /// <summary>
    /// Leaves the result screen. A pending Solo penalty is applied first, then a new AI opponent is
    /// rolled; after that the room is left, rewards are banked and the main scene loads.
    /// </summary>
    public void TempExit()
    {
        if (minus > 0 && mode == GameMode.Solo)
        {
            if (!Global.bFarmingMode)
            {
                Global.pData.ai_rating -= minus;
                Global.pData.ai_lose++;
                Global.pData.ai_winningstreak = 0;

                int index = Random.Range(0, Global.Champion_Base.Count);
                Global.pData.AI = Global.SetAI(index, Global.pData.ai_rating);
            }
            else
            {
                Global.MySelectedChampion.farming_mmr -= minus;
                int index = Random.Range(0, Global.Champion_Base.Count);
                Global.pData.AI = Global.SetAI(index, Global.MySelectedChampion.farming_mmr);
            }
        }

        if (PhotonNetwork.IsConnected)
        {
            EZ_PhotonNetwork.ez_network.LeaveRoom();
        }

        Reward_Get();

        SceneManager.LoadScene("MainScene");
        Global.ads.ShowInter();
    }

    /// <summary>
    /// Two-step next button: the first press fills and opens the AI battle preview panel, and the
    /// second press, with the panel open, banks rewards and reloads this scene, whose Start
    /// rebuilds the match with the same static mode.
    /// </summary>
    public void NextLevel()
    {
        if (!AI_BattlePanel.activeInHierarchy)
        {
            AI_Battle_Status[0].champ = Global.pData.AI;
            AI_Battle_Status[0].rating = Global.pData.AI.rating;
            AI_Battle_Status[1].champ = Global.MyChampion;
            AI_Battle_Status[1].rating = Global.pData.ai_rating;

            Global.OpenUI(AI_BattlePanel);
        }
        else
        {
            Reward_Get();
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    /// <summary>
    /// Only Solo slows the game, to timeScale 0.001; in the network modes the match keeps running
    /// behind the pause popup.
    /// </summary>
    public void Pause()
    {
        Global.OpenUI(Popup_Pause);
        bPause = true;

        if (mode == GameMode.Solo)
            Time.timeScale = 0.001f;
    }

    public void ClosePause()
    {
        Global.ClosePopup(Popup_Pause);
        bPause = false;
        Time.timeScale = 1.0f;
    }

    /// <summary>
    /// Forfeit: ranked Solo and ranked network games apply the loss penalty at once, network modes
    /// also clear the matchmaking state, and only PVP leaves the Photon room before the main scene
    /// loads.
    /// </summary>
    public void Exit_Talzu()
    {
        if (mode == GameMode.Solo)
        {
            if (!Global.bFarmingMode)
            {
                minus = (10 + (int)(Global.pData.ai_rating * 0.001f));
                Global.pData.ai_rating -= minus;
                Global.pData.ai_lose++;
                Global.pData.ai_winningstreak = 0;
            }
        }
        else if (mode == GameMode.PVP || mode == GameMode.PVP_AI)
        {
            if (!Global.bFriendBattle)
            {
                minus = (10 + (int)(Global.pData.pvp_rating * 0.001f));

                if (Global.pData.pvp_batch_remain > 0)
                    Global.pData.pvp_batch_remain--;
                else
                    Global.pData.pvp_rating -= 10;

                Global.pData.pvp_lose++;
                Global.pData.pvp_winningstreak = 0;
            }

            Global.bSearchingPlayer = false;
            Global.EnemyChampion = null;

            if (PhotonNetwork.IsConnected && mode == GameMode.PVP)
            {
                EZ_PhotonNetwork.ez_network.LeaveRoom();
            }
        }

        SceneManager.LoadScene("MainScene");
        Global.ads.ShowInter();
    }

    #region FPS
    /// <summary>
    /// deltaTime starts at 0, so the update makes it equal to Time.deltaTime and the label shows
    /// 1/deltaTime capped at 60, for example 0.02 s giving 50.0.
    /// </summary>
    void checkFrame()
    {
        float deltaTime = 0f;
        deltaTime += Time.deltaTime - deltaTime;
        float fps = 1f / deltaTime;
        if (fps > 60f)
            fps = 60f;

        txt_fps.text = "fps " + fps.ToString("F1");
    }
    #endregion

    /// <summary>
    /// Estimates the damage the enemy in slot 1 would deal over the given seconds: each of its
    /// first three skills fires floor(time / cooldown) times, with the cooldown reduced by the
    /// enemy's cooltime fraction. For example, damage 50, cooldown 4 and cooltime 0.2 give 3.2 s,
    /// so 10 seconds means 3 casts and 150 damage.
    /// </summary>
    public void CalcOfflineTimeBattle(float time)
    {
        int skillQ = Players[1].base_skillDamage[0];
        int skillW = Players[1].base_skillDamage[1];
        int skillE = Players[1].base_skillDamage[2];

        float Q_Cooltime = Global.Skill_Data[Players[1].C.index][0].cooltime * (1f - Players[1].cooltime);
        float W_Cooltime = Global.Skill_Data[Players[1].C.index][1].cooltime * (1f - Players[1].cooltime);
        float E_Cooltime = Global.Skill_Data[Players[1].C.index][2].cooltime * (1f - Players[1].cooltime);

        int skillQ_count = (int)(time / Q_Cooltime);
        int skillW_count = (int)(time / W_Cooltime);
        int skillE_count = (int)(time / E_Cooltime);

        int sum_damage = (skillQ * skillQ_count) + (skillW * skillW_count) + (skillE * skillE_count);
        // The damage is applied only for gaps over 3 seconds during a running match with no
        // pending load; every other case just hides the loading indicator.
        if (!bLoadNetworkLoading && time > 3 && bGameStart)
        {
            bLoadNetworkLoading = true;
            StartCoroutine(WaitNetworkLoading(sum_damage));
        }
        else
            NetworkLoading.SetActive(false);
    }

    /// <summary>
    /// After a random 0.5 to 1 second pause, hides the loading indicator and, unless the match is
    /// over, applies the estimated damage to slot 0 and moves the enemy and the creature to a
    /// random x within the screen bounds.
    /// </summary>
    IEnumerator WaitNetworkLoading(int damage)
    {
        float ran = Random.Range(0.5f, 1f);
        yield return new WaitForSeconds(ran);

        NetworkLoading.SetActive(false);

        if (!bGameOver)
        {
            Players[0].Damaged(damage, 2, false, Players[1], false, false, true);
            Players[1].transform.position = new Vector3(Random.Range(minScreenSize, maxScreenSize), 6.5f, Players[1].transform.position.z);
            Creature.transform.position = new Vector3(Random.Range(minScreenSize, maxScreenSize), Creature.transform.position.y, Creature.transform.position.z);
        }

        bLoadNetworkLoading = false;
    }
}
