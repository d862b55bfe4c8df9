/*
 * Runs PvP matchmaking over Photon PUN, and other scripts reach it through the static ez_network
 * set in Start. A ranked request either takes the AI path on a random coin flip, or joins a random
 * two-player room filtered by version and tier, creating one when none matches. Friend games join
 * or create a hidden room named by the shared code. When not connected, CheckCCULimit connects
 * first, and OnConnectedToMaster resumes the saved request from bFriendBattle, bFriend_Join and
 * roomname. Once two players are in, each publishes its loadout as player properties, waits for
 * the opponent's, and the master client loads GameScene. LeaveRoom always disconnects too, so
 * every new match reconnects from scratch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;
using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class EZ_PhotonNetwork : MonoBehaviourPunCallbacks
{
    /// <summary>
    /// Assigned in Start, so it is null until this component has started.
    /// </summary>
    public static EZ_PhotonNetwork ez_network;
    /// <summary>
    /// Records whether the pending friend request was a join or a create, so OnConnectedToMaster
    /// can repeat the right call with roomname after a fresh connect.
    /// </summary>
    private bool bFriend_Join = false;
    public int tier;
    private string roomname;
    /// <summary>
    /// True while a WaitingForDisconnectSuccess coroutine runs, so repeated CheckCCULimit calls
    /// don't start a second one.
    /// </summary>
    private bool waitDisconnect;
    /// <summary>
    /// Set true by Start and OnDisconnected. CheckCCULimit only calls ConnectUsingSettings while it
    /// is true and otherwise waits for it.
    /// </summary>
    public bool onDisconnect;

    private void Start()
    {
        ez_network = this;
        bFriend_Join = false;
        onDisconnect = true;
        // With this on, the master's PhotonNetwork.LoadLevel also moves the other client to the
        // same scene, which is why only the master calls LoadLevel.
        PhotonNetwork.AutomaticallySyncScene = true;

    }

    /// <summary>
    /// The tier parameter hides the public field of the same name. The clamp below changes only the
    /// parameter, while OnJoinRandomFailed reads the field.
    /// </summary>
    public void MatchingRankGame(int tier)
    {
        Global.bFriendBattle = false;
        bFriend_Join = false;

        // AI
        int rand = Random.Range(0, 2);
        if (rand == 0)
        {
            Global.bPlay_pvp_ai = true;
            Global.bSearchingPlayer = true;
            StopCoroutine("WaitforAI_PVP");
            StartCoroutine("WaitforAI_PVP");
            return;
        }
        
        // UserServer
        if (PhotonNetwork.IsConnected)
        {
            // The retry after leaving uses Global.pData.pvp_tier rather than the tier argument.
            if(PhotonNetwork.InRoom)
            {
                LeaveRoom();
                MatchingRankGame(Global.pData.pvp_tier);
                return;
            }
            Debug.Log("Am I in room? : " + PhotonNetwork.InRoom);
            Debug.Log("Matching Start");
            // For example, a tier of 7 becomes 5, so every tier above 5 shares one matching pool.
            if (tier > 5) tier = 5;

            //Set Photon Room Options
            RoomOptions roomOptions = new RoomOptions()
            {
                CustomRoomPropertiesForLobby = new string[] { "version", "tier" },
                CustomRoomProperties = new Hashtable(),
                CleanupCacheOnLeave = true
            };
            // Version and tier are listed as lobby properties and then passed as the expected
            // properties to JoinRandomRoom, so only rooms with the same version flag and tier
            // match.
            roomOptions.CustomRoomProperties["version"] = Global.global.isLightVersion;
            roomOptions.CustomRoomProperties["tier"] = tier;
            Debug.Log(roomOptions.CustomRoomProperties);
            roomOptions.MaxPlayers = 2;

            if (PhotonNetwork.IsConnectedAndReady)
            {
                // If no room matches, PUN calls OnJoinRandomFailed, which creates a room with the
                // same filter.
                PhotonNetwork.JoinRandomRoom(roomOptions.CustomRoomProperties, 2);
            }
            else
            {
                // The client is connected but not yet ready, so the join is deferred to a
                // coroutine that polls each frame.
                StartCoroutine(WaitForReadyConnection(tier));
            }
        }
        else 
        {
            CheckCCULimit();
        }
    }

    public void WaitforAI_PVP()
    {
        Global.Download_PVPData();
        Global.UploadPVPData();
    }

    /// <summary>
    /// Polls every frame with no timeout until the connection is ready, then builds the same filter
    /// as MatchingRankGame and joins.
    /// </summary>
    IEnumerator WaitForReadyConnection(int tier)
    {
        Debug.Log("Waiting Connection");
        while(!PhotonNetwork.IsConnectedAndReady)
        {
            yield return null;
        }
        if (tier > 5) tier = 5;

        //Set Photon Room Options
        RoomOptions room = new RoomOptions()
        {
            CustomRoomPropertiesForLobby = new string[] { "version", "tier" },
            CustomRoomProperties = new Hashtable(),
            CleanupCacheOnLeave = true
        };
        room.CustomRoomProperties["version"] = Global.global.isLightVersion;
        room.CustomRoomProperties["tier"] = tier;
        Debug.Log(room.CustomRoomProperties);
        room.MaxPlayers = 2;
        PhotonNetwork.JoinRandomRoom(room.CustomRoomProperties, 2);
    }

    /// <summary>
    /// The code is both the room name and the password property. IsVisible false keeps the room out
    /// of random matching, and JoinOrCreateRoom lets either friend arrive first.
    /// </summary>
    public void CreateFriendGame(string room_name)
    {
        Global.bFriendBattle = true;
        bFriend_Join = false;
        roomname = room_name;
        
        if (PhotonNetwork.IsConnected)
        {
            if (PhotonNetwork.InRoom)
            {
                LeaveRoom();
                CreateFriendGame(room_name);
                return;
            }

            RoomOptions room = new RoomOptions()
            {
                CleanupCacheOnLeave = true,
                CustomRoomPropertiesForLobby = new string[] { "password", "version" },
                CustomRoomProperties = new Hashtable()
            };
            room.CustomRoomProperties["version"] = Global.global.isLightVersion;
            room.CustomRoomProperties["password"] = room_name;
            room.IsVisible = false;
            room.MaxPlayers = 2;

            // Unlike the ranked path, nothing is deferred here, so a connected but not-ready
            // client makes no call.
            if (PhotonNetwork.IsConnectedAndReady)
            {
                PhotonNetwork.JoinOrCreateRoom(room_name, room, TypedLobby.Default);
            }
        }
        else
        {
            CheckCCULimit();
        }
    }

    /// <summary>
    /// Builds the same room as CreateFriendGame and differs only in setting bFriend_Join, so a
    /// reconnect resumes through this method.
    /// </summary>
    public void JoinFriendGame(string room_name)
    {
        Global.bFriendBattle = true;
        bFriend_Join = true;
        roomname = room_name;
        
        if (PhotonNetwork.IsConnected)
        {
            if (PhotonNetwork.InRoom)
            {
                // The retry goes through CreateFriendGame, which resets bFriend_Join to false.
                LeaveRoom();
                CreateFriendGame(room_name);
                return;
            }

            RoomOptions room = new RoomOptions()
            {
                CleanupCacheOnLeave = true,
                CustomRoomPropertiesForLobby = new string[] { "password", "version" },
                CustomRoomProperties = new Hashtable()
            };
            room.CustomRoomProperties["version"] = Global.global.isLightVersion;
            room.CustomRoomProperties["password"] = room_name;
            room.IsVisible = false;
            room.MaxPlayers = 2;

            if (PhotonNetwork.IsConnectedAndReady)
            {
                PhotonNetwork.JoinOrCreateRoom(room_name, room, TypedLobby.Default);
            }
        }
        else
        {
            CheckCCULimit();
        }
        
    }
    
    /// <summary>
    /// Connects only while fewer than 100 players are online. At or above that count it shows the
    /// search and friend buttons again, plays the failure sound and shows notice string 124.
    /// </summary>
    public void CheckCCULimit()
    {
        if (PhotonNetwork.CountOfPlayers < 100)
        {
            // If a connection is still live, it waits for the disconnect to finish instead of
            // connecting on top of it.
            if (onDisconnect) PhotonNetwork.ConnectUsingSettings();
            else if (!waitDisconnect) StartCoroutine(WaitingForDisconnectSuccess());
        }
        else
        {
            if (UIManager.uiManager.PVP_Friend_Room.activeInHierarchy)
            {
                UIManager.uiManager.PVP_Friend_Room.GetComponent<PVP_Friend>().friend_buttons.SetActive(true);
            }

            if (UIManager.uiManager.PVPPopup.activeInHierarchy)
            {
                UIManager.uiManager.PVPPopup.GetComponent<PVP_Popup>().btn_Search.SetActive(true);
            }
            SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Ani_Failed);
            Global.SetNoticeAlarm(Global.Strings[124].text);
        }
    }

    /// <summary>
    /// Polls each frame until OnDisconnected sets onDisconnect, then runs the check again, which
    /// now reaches ConnectUsingSettings.
    /// </summary>
    IEnumerator WaitingForDisconnectSuccess()
    {
        waitDisconnect = true;
        while(!onDisconnect)
        {
            yield return null;
        }
        waitDisconnect = false;
        CheckCCULimit();
    }

    #region Connecting

    /// <summary>
    /// Called after ConnectUsingSettings. With no search running, it resumes the saved request. If
    /// bSearchingPlayer is already true, the connect is treated as a cancel and the client leaves.
    /// </summary>
    public override void OnConnectedToMaster()
    {
        Debug.Log("DemoAnimator/Launcher: OnConnectedToMaster() was called by PUN");

        Debug.Log("isSearching : " + Global.bSearchingPlayer);
        if (!Global.bSearchingPlayer)
        {
            if (Global.bFriendBattle)
            {
                if (bFriend_Join)
                    JoinFriendGame(roomname);
                else
                    CreateFriendGame(roomname);
            }
            else
            {
                MatchingRankGame(Global.pData.pvp_tier);
            }
        }
        else
        {
            //cancel matching
            if (PhotonNetwork.IsConnected)
            {
                LeaveRoom();
            }
        }
    }

    /// <summary>
    /// Shows the connection-lost notice. OnDisconnected calls it only for disconnects the client
    /// didn't request.
    /// </summary>
    public void OnDisconnectedFromPhoton()
    {

        Debug.LogWarning("DemoAnimator/Launcher: OnDisconnectedFromPhoton() was called by PUN");

        SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Ani_Failed);
        Global.SetNoticeAlarm(Global.Strings[125].text);
    }

    #endregion


    #region Room

    /// <summary>
    /// Drops the previous enemy, ends AI mode, marks the search as running and sets searchTime to
    /// 300 seconds (5 × 60).
    /// </summary>
    public override void OnJoinedRoom()
    {
        Global.EnemyChampion = null;
        Global.bPlay_pvp_ai = false;

        Debug.Log("Room Joined!");

        Global.bSearchingPlayer = true;
        Global.global.searchTime = 5.0f * 60;
        // A joining non-master client opens the match UI here, and the master does the same in
        // OnPlayerEnteredRoom, so both sides see it whichever arrived first.
        if (!PhotonNetwork.IsMasterClient)
        {
            if (PhotonNetwork.CurrentRoom.PlayerCount == 2)
            {
                Debug.Log("Are you ready?");
                UIManager.uiManager.Matching_PVP();
            }
        }
    }

    /// <summary>
    /// Restores the search and friend buttons so the user can try again.
    /// </summary>
    public override void OnCreateRoomFailed(short returnCode, string message)
    {
        SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Ani_Failed);
        Global.SetNoticeAlarm(Global.Strings[126].text);

        if (UIManager.uiManager.PVP_Friend_Room.activeInHierarchy)
        {
            UIManager.uiManager.PVP_Friend_Room.GetComponent<PVP_Friend>().friend_buttons.SetActive(true);
        }

        if (UIManager.uiManager.PVPPopup.activeInHierarchy)
        {
            UIManager.uiManager.PVPPopup.GetComponent<PVP_Popup>().btn_Search.SetActive(true);
        }
    }

    /// <summary>
    /// Same recovery as a failed create, with its own notice string.
    /// </summary>
    public override void OnJoinRoomFailed(short returnCode, string message)
    {
        Debug.Log("DemoAnimator/Launcher:OnPhotonRandomJoinFailed() was called by PUN. No random room available, so we create one.\nCalling: PhotonNetwork.CreateRoom(null, new RoomOptions() {maxPlayers = 4}, null);");

        SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Ani_Failed);
        Global.SetNoticeAlarm(Global.Strings[127].text);

        if (UIManager.uiManager.PVP_Friend_Room.activeInHierarchy)
        {
            UIManager.uiManager.PVP_Friend_Room.GetComponent<PVP_Friend>().friend_buttons.SetActive(true);
        }

        if (UIManager.uiManager.PVPPopup.activeInHierarchy)
        {
            UIManager.uiManager.PVPPopup.GetComponent<PVP_Popup>().btn_Search.SetActive(true);
        }
    }

    /// <summary>
    /// No matching room exists, so this creates one whose null name lets the server assign it, with
    /// the same version and tier filter so later searchers can find it. Tier comes from the public
    /// field, not from the value clamped in MatchingRankGame.
    /// </summary>
    public override void OnJoinRandomFailed(short returnCode, string message)
    {
        Debug.Log("DemoAnimator/Launcher:OnPhotonRandomJoinFailed() was called by PUN. No random room available, so we create one.\nCalling: PhotonNetwork.CreateRoom(null, new RoomOptions() {maxPlayers = 4}, null);");

        //Set Photon Room Options
        RoomOptions roomOptions = new RoomOptions()
        {
            CustomRoomPropertiesForLobby = new string[] { "version", "tier" },
            CustomRoomProperties = new Hashtable(),
            CleanupCacheOnLeave = true
        };
        roomOptions.CustomRoomProperties["version"] = Global.global.isLightVersion;
        roomOptions.CustomRoomProperties["tier"] = tier;
        Debug.Log(roomOptions.CustomRoomProperties);
        roomOptions.MaxPlayers = 2;
        PhotonNetwork.CreateRoom(null, roomOptions, null);
    }

    /// <summary>
    /// Publishes the local loadout and then waits for the opponent's. The second PrepareNetworkData
    /// call only builds a table for the log.
    /// </summary>
    public void AcceptJoinRoom()
    {
        PhotonNetwork.SetPlayerCustomProperties(PrepareNetworkData());
        StartCoroutine("WaitingForReadyPlayer");
        Debug.Log("Accept!");
        Debug.Log(PrepareNetworkData().ToString());
    }

    /// <summary>
    /// Stops the wait for the opponent, shows notice 37 only while a search is running, and leaves
    /// if still connected.
    /// </summary>
    public void MatchCanceled()
    {
        StopCoroutine("WaitingForReadyPlayer");
        if (Global.bSearchingPlayer)
            Global.SetNoticeAlarm(Global.Strings[37].text);


        if (PhotonNetwork.IsConnected)
        {
            LeaveRoom();
        }
    }

    /// <summary>
    /// Takes the first other player and polls each frame until its custom properties arrive. It
    /// then reads the keys written by PrepareNetworkData, assuming int values, six equipment slots
    /// and four skills, so the sender's equip and skill_levels lengths must match those counts.
    /// </summary>
    IEnumerator WaitingForReadyPlayer()
    {
        Photon.Realtime.Player opp = PhotonNetwork.PlayerListOthers[0];
        while (opp.CustomProperties.Count == 0)
        {
            yield return null;
        }
        
        Debug.Log(opp.CustomProperties);

        int rating = (int)opp.CustomProperties["rating"];
        int ChampNum = (int)opp.CustomProperties["champ"];
        int skin = (int)opp.CustomProperties["skin"];
        int level = (int)opp.CustomProperties["level"];
        int[] items_type = new int[6];
        for (int i = 0; i < items_type.Length; i++)
        {
            items_type[i] = (int)opp.CustomProperties["items_type_" + i];
        }
        int[] items_index = new int[6];
        for (int i = 0; i < items_index.Length; i++)
        {
            items_index[i] = (int)opp.CustomProperties["items_index_" + i];
        }
        int[] items_levels = new int[6];
        for (int i = 0; i < items_levels.Length; i++)
        {
            items_levels[i] = (int)opp.CustomProperties["items_levels_" + i];
        }
        int[] skills_levels = new int[4];
        for (int i = 0; i < skills_levels.Length; i++)
        {
            skills_levels[i] = (int)opp.CustomProperties["skills_levels_" + i];
        }

        Global.SetEnemyChampData(ChampNum, skin, level, items_type, items_index, items_levels, skills_levels, rating);
        LoadArena();
    }

    /// <summary>
    /// Both clients switch to PVP mode and end the search, but only the master loads the scene and
    /// the other follows through AutomaticallySyncScene.
    /// </summary>
    private void LoadArena()
    {
        GameEngine.mode = GameEngine.GameMode.PVP;
        Global.bSearchingPlayer = false;

        if (!PhotonNetwork.IsMasterClient)
        {
            return;
        }
        Debug.Log("This is Master Client");
        
        LoadLevel();
    }

    void LoadLevel()
    {
        StartCoroutine(WaitStartLevel());
    }

    /// <summary>
    /// Waits one second before the master starts the scene load.
    /// </summary>
    IEnumerator WaitStartLevel()
    {
        yield return new WaitForSeconds(1f);
        PhotonNetwork.LoadLevel("GameScene");
    }

    /// <summary>
    /// Leaving also disconnects entirely, so OnDisconnected sets onDisconnect and the next match
    /// goes through CheckCCULimit and OnConnectedToMaster again.
    /// </summary>
    public void LeaveRoom()
    {
        Global.bSearchingPlayer = false;
        Global.EnemyChampion = null;
        // Empties the local player's property table so an old loadout is not left over for the
        // next match.
        if (PhotonNetwork.LocalPlayer.CustomProperties.Count > 0) PhotonNetwork.LocalPlayer.CustomProperties.Clear();

        PhotonNetwork.LeaveRoom();
        PhotonNetwork.LeaveLobby();
        PhotonNetwork.Disconnect();
    }

    /// <summary>
    /// DisconnectByClientLogic is the cause for the client's own Disconnect call, as in LeaveRoom,
    /// so only other disconnects show the failure notice.
    /// </summary>
    public override void OnDisconnected(DisconnectCause cause)
    {
        onDisconnect = true;
        Debug.Log("연결 해제");
        if (cause != DisconnectCause.DisconnectByClientLogic) OnDisconnectedFromPhoton();
    }

    /// <summary>
    /// The master-side counterpart of the two-player check in OnJoinedRoom.
    /// </summary>
    public override void OnPlayerEnteredRoom(Photon.Realtime.Player newPlayer)
    {
        if (PhotonNetwork.IsMasterClient)
        {
            if (PhotonNetwork.CurrentRoom.PlayerCount == 2)
            {
                Debug.Log("Are you ready?");
                UIManager.uiManager.Matching_PVP();
            }
        }
    }

    /// <summary>
    /// In the main scene during a search, it cancels the popup, searches again at once if the
    /// ranked popup is open, and gives the friend room its buttons back. In a started game, the
    /// result depends on whether the leaver was the master client, and then this client leaves.
    /// </summary>
    public override void OnPlayerLeftRoom(Photon.Realtime.Player otherPlayer)
    {
        if (Global.current_scene == Global.CurrentScene.Main)
        {
            if (Global.bSearchingPlayer)
            {
                SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Ani_Failed);
                Global.SetNoticeAlarm(Global.Strings[128].text);

                UIManager.uiManager.PVPPopup.GetComponent<PVP_Popup>().CancelPVP();

                if (UIManager.uiManager.PVPPopup.activeInHierarchy)
                {
                    MatchingRankGame(Global.pData.pvp_tier); //auto search
                }

                if (UIManager.uiManager.PVP_Friend_Room.activeInHierarchy)
                {
                    UIManager.uiManager.PVP_Friend_Room.GetComponent<PVP_Friend>().btn_Cancel.SetActive(false);
                    UIManager.uiManager.PVP_Friend_Room.GetComponent<PVP_Friend>().friend_buttons.SetActive(true);
                }
            }
        }
        else if (Global.current_scene == Global.CurrentScene.Game)
        {
            if (GameEngine.engine.bGameStart)
            {
                SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Ani_Failed);
                Global.SetNoticeAlarm(Global.Strings[128].text);

                if (otherPlayer.IsMasterClient)
                {
                    //master close
                    GameEngine.engine.GameResult(1);
                }
                else
                {
                    GameEngine.engine.GameResult(0);
                }
                if (PhotonNetwork.IsConnected)
                {
                    LeaveRoom();
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Flattens the loadout into a Hashtable of simple values, one key per slot field. For example,
    /// 6 equipment slots and 4 skills give 18 + 4 + 4 = 26 entries. Skin is always sent as 0.
    /// </summary>
    public ExitGames.Client.Photon.Hashtable PrepareNetworkData()
    {
        ExitGames.Client.Photon.Hashtable customizedProperties = new ExitGames.Client.Photon.Hashtable();
        for (int i = 0; i < Global.MySelectedChampion.equip.Length; i++)
        {
            customizedProperties["items_type_" + i] = Global.MySelectedChampion.equip[i].type;
        }
        for (int i = 0; i < Global.MySelectedChampion.equip.Length; i++)
        {
            customizedProperties["items_index_" + i] = Global.MySelectedChampion.equip[i].index;
        }
        for (int i = 0; i < Global.MySelectedChampion.equip.Length; i++)
        {
            customizedProperties["items_levels_"+i] = Global.MySelectedChampion.equip[i].level;
        }
        for (int i = 0; i < Global.MySelectedChampion.skill_levels.Length; i++)
        {
            customizedProperties["skills_levels_"+i] = Global.MySelectedChampion.skill_levels[i];
        }
        customizedProperties["rating"] = Global.pData.pvp_rating;
        customizedProperties["champ"] = Global.MySelectedChampion.index;
        customizedProperties["skin"] = 0;
        customizedProperties["level"] = Global.MySelectedChampion.level;
        return customizedProperties;
    }
}
