// Stands in for Photon.Realtime: players, rooms and their options, kept in this process.
using System.Collections.Generic;
using ExitGames.Client.Photon;

namespace Photon.Realtime
{
	public enum DisconnectCause { DisconnectByClientLogic }

	public class TypedLobby
	{
		public static readonly TypedLobby Default = new TypedLobby();
	}

	public class RoomOptions
	{
		public bool IsVisible { get; set; } = true;
		public bool CleanupCacheOnLeave { get; set; } = true;
		public byte MaxPlayers;
		public Hashtable CustomRoomProperties;
		public string[] CustomRoomPropertiesForLobby;
	}

	public class Player
	{
		internal Room room;
		public int ActorNumber { get; internal set; }
		public Hashtable CustomProperties { get; set; } = new Hashtable();
		public bool IsMasterClient { get { return room != null && room.MasterClient == this; } }

		internal Player(int actorNumber) { ActorNumber = actorNumber; }
	}

	public class Room
	{
		internal readonly List<Player> players = new List<Player>();
		internal readonly RoomOptions options;
		internal Player MasterClient { get { return players.Count > 0 ? players[0] : null; } }
		public string Name { get; }
		public int PlayerCount { get { return players.Count; } }

		internal Room(string name, RoomOptions options)
		{
			Name = name;
			this.options = options ?? new RoomOptions();
		}
	}
}
