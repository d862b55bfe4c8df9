/*
 * Turns presses on the four skill buttons into skill casts for the local player's champion. Start
 * finds that player once: in PVP the master client controls Players[0] and the other client
 * Players[1], and in other modes it is Players[0]. OnPress chooses the skill from the button's
 * object name and the champion component from the player's C_Type.
 */
using UnityEngine;

public class SkillButton_Press : MonoBehaviour {

	/// <summary>
	/// Cached local player; it stays null if the chosen Players slot was empty at Start.
	/// </summary>
	Player p;
	/// <summary>
	/// Latches between press and release, so a held press casts only once.
	/// </summary>
	bool isPressed = false;

	void Start()
	{
		if (p == null) {
			if (GameEngine.mode == GameEngine.GameMode.PVP) {
				if (Photon.Pun.PhotonNetwork.IsMasterClient) {
					if (GameEngine.Players [0] != null) {
						p = GameEngine.Players [0].GetComponent<Player> ();
					}
				} else {
					if (GameEngine.Players [1] != null) {
						p = GameEngine.Players [1].GetComponent<Player> ();
					}
				}
			} else {
				if (GameEngine.Players [0] != null) {
					p = GameEngine.Players [0].GetComponent<Player> ();
				}
			}
		}
	}

	/// <summary>
	/// NGUI calls OnPress with true on touch down and false on release; only the down edge casts.
	/// </summary>
	void OnPress (bool pressed) {
		if (pressed) {
			if (!isPressed) {
				isPressed = true;
				// The object name selects Q, W, E or R; any other name does nothing.
				switch (gameObject.name) {
				case "Player_Q_Skill":
					// Some champions' skill methods take a false argument and others take none.
					// Each call mirrors its component's signature, so a signature change must be
					// repeated here.
					switch (p.C_Type) {
					case Player.CharacterType.Ezreal:
						p.GetComponent<Ezreal> ().Q (false);
						break;
					case Player.CharacterType.Leblanc:
						p.GetComponent<Leblanc> ().Q(false);
						break;
					case Player.CharacterType.Lucian:
						p.GetComponent<Lucian> ().Q ();
						break;
					case Player.CharacterType.Kennen:
						p.GetComponent<Kennen> ().Q(false);
						break;
					case Player.CharacterType.Vayne:
						p.GetComponent<Vayne> ().Q ();
						break;
					case Player.CharacterType.Ahri:
						p.GetComponent<Ahri> ().Q (false);
						break;
					case Player.CharacterType.Yasuo:
						p.GetComponent<Yasuo> ().Q ();
						break;
					}
					break;

				case "Player_W_Skill":
					switch (p.C_Type) {
					case Player.CharacterType.Ezreal:
						p.GetComponent<Ezreal> ().W ();
						break;
					case Player.CharacterType.Leblanc:
						p.GetComponent<Leblanc> ().W(false);
						break;
					case Player.CharacterType.Lucian:
						p.GetComponent<Lucian> ().W ();
						break;
					case Player.CharacterType.Kennen:
						p.GetComponent<Kennen> ().W(false);
						break;
					case Player.CharacterType.Vayne:
						p.GetComponent<Vayne> ().W ();
						break;
					case Player.CharacterType.Ahri:
						p.GetComponent<Ahri> ().W ();
						break;
					case Player.CharacterType.Yasuo:
						p.GetComponent<Yasuo> ().W ();
						break;
					}
					break;

				case "Player_E_Skill":
					switch (p.C_Type) {
					case Player.CharacterType.Ezreal:
						p.GetComponent<Ezreal> ().E ();
						break;
					case Player.CharacterType.Leblanc:
						p.GetComponent<Leblanc> ().E(false);
						break;
					case Player.CharacterType.Lucian:
						p.GetComponent<Lucian> ().E ();
						break;
					case Player.CharacterType.Kennen:
						p.GetComponent<Kennen> ().E(false);
						break;
					case Player.CharacterType.Vayne:
						p.GetComponent<Vayne> ().E ();
						break;
					case Player.CharacterType.Ahri:
						p.GetComponent<Ahri> ().E (false);
						break;
					case Player.CharacterType.Yasuo:
						p.GetComponent<Yasuo> ().E ();
						break;
					}
					break;

				case "Player_R_Skill":
					switch (p.C_Type) {
					case Player.CharacterType.Ezreal:
						p.GetComponent<Ezreal> ().R ();
						break;
					case Player.CharacterType.Leblanc:
						p.GetComponent<Leblanc> ().R ();
						break;
					case Player.CharacterType.Lucian:
						p.GetComponent<Lucian> ().R ();
						break;
					case Player.CharacterType.Kennen:
						p.GetComponent<Kennen> ().R(false);
						break;
					case Player.CharacterType.Vayne:
						p.GetComponent<Vayne> ().R ();
						break;
					case Player.CharacterType.Ahri:
						p.GetComponent<Ahri> ().R ();
						break;
					case Player.CharacterType.Yasuo:
						p.GetComponent<Yasuo> ().R ();
						break;
					}
					break;
				}	
			}
		} else {
			// Release clears the latch so the next press can cast again.
			isPressed = false;
		}
	}
}
