// Stands in for PUN 2's PhotonNetwork and the game server: one client (a test may add a second player to its room), rooms kept in this process, callbacks delivered on a later frame.
using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Photon.Pun
{
	public static class PhotonNetwork
	{
		static readonly List<Room> rooms = new List<Room>();
		static readonly List<MonoBehaviourPunCallbacks> targets = new List<MonoBehaviourPunCallbacks>();
		static List<Action<MonoBehaviourPunCallbacks>> pending = new List<Action<MonoBehaviourPunCallbacks>>();
		static List<Action<MonoBehaviourPunCallbacks>> ready = new List<Action<MonoBehaviourPunCallbacks>>();
		static PhotonHandler handler;
		static bool connected;
		static int lastViewId;
		static int connection;

		public static bool AutomaticallySyncScene { get; set; }
		public static bool IsConnected { get { return connected; } }
		public static bool IsConnectedAndReady { get { return connected; } }
		// players on the game server from elsewhere: none here; a test may set a crowd to fill the server
		public static int OtherPlayersOnline;
		public static int CountOfPlayers { get { return OtherPlayersOnline + (connected ? 1 : 0); } }
		public static Player LocalPlayer { get; } = new Player(1);
		public static Room CurrentRoom { get { return LocalPlayer.room; } }
		public static bool InRoom { get { return CurrentRoom != null; } }
		public static bool IsMasterClient { get { return LocalPlayer.IsMasterClient; } }
		public static Player[] PlayerListOthers
		{
			get { return InRoom ? CurrentRoom.players.Where(p => p != LocalPlayer).ToArray() : new Player[0]; }
		}

		// a second player entering the room (or leaving it), as PUN tells it: a test's stand-in for another client
		public static Player OtherPlayer(bool enters)
		{
			Player other = enters ? new Player(2) : PlayerListOthers[0];
			if (enters) CurrentRoom.players.Add(other); else CurrentRoom.players.Remove(other);
			Enqueue(t => { if (enters) t.OnPlayerEnteredRoom(other); else t.OnPlayerLeftRoom(other); });
			return other;
		}

		public static bool ConnectUsingSettings()
		{
			if (connected) return false;
			connected = true;
			Enqueue(t => t.OnConnectedToMaster());
			return true;
		}

		public static void Disconnect()
		{
			if (!connected) return;
			LeaveRoom();
			connected = false;
			connection++;
			pending.Clear();
			ready.Clear();
			Enqueue(t => t.OnDisconnected(DisconnectCause.DisconnectByClientLogic));
		}

		public static bool LeaveLobby() { return false; }

		public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
		{
			if (!connected || InRoom) return false;
			if (roomName != null && rooms.Any(r => r.Name == roomName))
			{
				Enqueue(t => t.OnCreateRoomFailed(32766, "A game with the specified id already exist."));
				return true;
			}
			Room room = new Room(roomName ?? Guid.NewGuid().ToString(), roomOptions);
			rooms.Add(room);
			Join(room);
			return true;
		}

		public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
		{
			if (!connected || InRoom) return false;
			Room room = rooms.FirstOrDefault(r => r.Name == roomName);
			if (room == null) return CreateRoom(roomName, roomOptions, typedLobby);
			if (IsFull(room)) Enqueue(t => t.OnJoinRoomFailed(32765, "Game full"));
			else Join(room);
			return true;
		}

		public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
		{
			if (!connected || InRoom) return false;
			Room room = rooms.FirstOrDefault(r => r.options.IsVisible && !IsFull(r)
				&& (expectedMaxPlayers == 0 || r.options.MaxPlayers == expectedMaxPlayers)
				&& (expectedCustomRoomProperties == null || expectedCustomRoomProperties.All(kv =>
					r.options.CustomRoomProperties != null && Equals(r.options.CustomRoomProperties[kv.Key], kv.Value))));
			if (room == null) Enqueue(t => t.OnJoinRandomFailed(32760, "No match found"));
			else Join(room);
			return true;
		}

		public static bool LeaveRoom()
		{
			Room room = CurrentRoom;
			if (room == null) return false;
			// No OnLeftRoom callback is queued here, whereas PUN calls OnLeftRoom on its callback
			// targets after leaving a room.
			room.players.Remove(LocalPlayer);
			LocalPlayer.room = null;
			if (room.players.Count == 0) rooms.Remove(room);
			return true;
		}

		public static bool SetPlayerCustomProperties(Hashtable customProperties)
		{
			if (customProperties == null) return false;
			// The properties are written to the local player only, and no OnPlayerPropertiesUpdate
			// callback follows, unlike PUN.
			foreach (KeyValuePair<object, object> kv in customProperties) LocalPlayer.CustomProperties[kv.Key] = kv.Value;
			return true;
		}

		public static void LoadLevel(string levelName)
		{
			// Only this client loads the scene and AutomaticallySyncScene is not consulted, unlike
			// PUN, where the master client's LoadLevel moves the room's other clients to the level
			// too.
			SceneManager.LoadScene(levelName);
		}

		public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
		{
			// PUN refuses to instantiate outside a room, but this spawns the object locally
			// whenever called, and no other client is told of it.
			GameObject prefab = Resources.Load(prefabName) as GameObject;
			if (prefab == null)
			{
				Debug.LogError("PhotonNetwork.Instantiate: no prefab named " + prefabName);
				return null;
			}
			GameObject go = UnityEngine.Object.Instantiate(prefab, position, rotation);
			PhotonView view = go.GetComponent<PhotonView>();
			if (view == null) view = go.AddComponent<PhotonView>();
			view.ViewID = LocalPlayer.ActorNumber * 1000 + ++lastViewId;
			view.IsMine = true;
			return go;
		}

		static bool IsFull(Room r)
		{
			return r.options.MaxPlayers > 0 && r.PlayerCount >= r.options.MaxPlayers;
		}

		static void Join(Room room)
		{
			room.players.Add(LocalPlayer);
			LocalPlayer.room = room;
			Enqueue(t => t.OnJoinedRoom());
		}

		internal static void AddCallbackTarget(MonoBehaviourPunCallbacks target)
		{
			if (!targets.Contains(target)) targets.Add(target);
		}

		internal static void RemoveCallbackTarget(MonoBehaviourPunCallbacks target)
		{
			targets.Remove(target);
		}

		static void Enqueue(Action<MonoBehaviourPunCallbacks> callback)
		{
			if (handler == null)
			{
				GameObject go = new GameObject("PhotonMono");
				UnityEngine.Object.DontDestroyOnLoad(go);
				handler = go.AddComponent<PhotonHandler>();
			}
			pending.Add(callback);
		}

		internal static void Dispatch()
		{
			List<Action<MonoBehaviourPunCallbacks>> now = ready;
			ready = new List<Action<MonoBehaviourPunCallbacks>>();
			int s = connection;
			foreach (Action<MonoBehaviourPunCallbacks> callback in now)
				foreach (MonoBehaviourPunCallbacks t in targets.ToArray())
					if (s == connection && t != null && t.enabled) callback(t);
		}

		internal static void EndFrame()
		{
			ready.AddRange(pending);
			pending.Clear();
		}
	}

	internal class PhotonHandler : MonoBehaviour
	{
		void Update() { PhotonNetwork.Dispatch(); }
		void LateUpdate() { PhotonNetwork.EndFrame(); }
	}
}
