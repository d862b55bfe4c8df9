using Photon.Pun;
using UnityEngine;

// Photon glue of a champion or creature: the receivers of the RPCs sent through its PhotonView, and the other player's moves
public class Player_Network : MonoBehaviour, IPunObservable
{
	public PhotonTransformView t_view;

	Player p;

	void Start()
	{
		p = GetComponent<Player>();
		// Seeds the target with the spawn position, so PVP_Move does not head for the origin
		// before the first packet.
		p.pvp_pos_x = transform.position.x;
		p.pvp_pos_y = transform.position.y;
	}

	// the other player's champion walks to where its owner put it
	void Update()
	{
		if (!GetComponent<PhotonView>().IsMine && !p.isCreature && GameEngine.engine.bGameStart)
			p.PVP_Move();
	}

	// the owner's client sends where it stands; on the other, the champion walks there and the crab takes it as it comes
	public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		if (stream.IsWriting)
		{
			// Written as x then y; the reading side must take them in the same order.
			stream.SendNext(transform.position.x);
			stream.SendNext(transform.position.y);
			return;
		}
		p.pvp_pos_x = (float)stream.ReceiveNext();
		p.pvp_pos_y = (float)stream.ReceiveNext();
		if (p.isCreature)
			transform.position = new Vector3(p.pvp_pos_x, p.pvp_pos_y, transform.position.z);
	}

	// each client tells the other which view is its champion (or, from the master, the creature)
	[PunRPC]
	void SendMyInfo(int viewID, bool isCreature)
	{
		PhotonView v = PhotonView.Find(viewID);
		if (isCreature)
			GameEngine.engine.Creature = v.GetComponent<Creatures>();
		else
			GameEngine.engine.player_network[PhotonNetwork.IsMasterClient ? 1 : 0] = v;
	}

	// a skill cast by GameEngine.Players[playerIndex], played through the champion's network overloads
	[PunRPC]
	void SendSkill(int playerIndex, int skill, Vector2 dir, bool bCrit, bool bUlt, Vector3 startPos)
	{
		Player c = GameEngine.Players[playerIndex];
		// Skill numbers 0 to 3 are Q, W, E and R. Each final else also takes every higher number,
		// which Lucian uses for 4 (passive shot) and 5 (ultimate shot).
		switch (c.C_Type)
		{
			case Player.CharacterType.Ezreal:
				Ezreal ez = c.GetComponent<Ezreal>();
				if (skill == 0) ez.Q(dir, bCrit, startPos);
				else if (skill == 1) ez.W(dir, bCrit, startPos);
				else if (skill == 2) ez.E(true);
				else ez.R(dir, bCrit, startPos);
				break;
			case Player.CharacterType.Leblanc:
				Leblanc lb = c.GetComponent<Leblanc>();
				if (skill == 0) lb.Q(dir, bCrit, bUlt, startPos);
				else if (skill == 1) lb.W(dir, bCrit, bUlt, startPos);
				else lb.E(dir, true, bUlt);
				break;
			case Player.CharacterType.Lucian:
				Lucian lu = c.GetComponent<Lucian>();
				if (skill == 0) lu.Q(dir, bCrit, startPos);
				else if (skill == 1) lu.W(dir, bCrit, startPos);
				else if (skill == 2) lu.E(true, dir, bCrit);
				else if (skill == 3) lu.R(dir, bCrit, startPos);
				else if (skill == 4) lu.Net_PassiveAttack(dir, bCrit, startPos);
				else lu.Net_UltimateShot(dir, startPos);
				break;
			case Player.CharacterType.Kennen:
				Kennen ke = c.GetComponent<Kennen>();
				if (skill == 0) ke.Q(dir, bCrit, startPos);
				else if (skill == 1) ke.W(true);
				else if (skill == 2) ke.E(true);
				else ke.R(true);
				break;
			case Player.CharacterType.Vayne:
				Vayne va = c.GetComponent<Vayne>();
				if (skill == 0) va.Q(dir, bCrit, startPos);
				else if (skill == 1) va.W(dir, bCrit, startPos);
				else if (skill == 2) va.E(true);
				else va.Use_R();
				break;
			case Player.CharacterType.Ahri:
				Ahri ah = c.GetComponent<Ahri>();
				if (skill == 0) ah.Q(dir, bCrit, startPos);
				else if (skill == 1) ah.Shoot_FoxFire();
				else if (skill == 2) ah.E(dir, bCrit, startPos);
				else if (!c.GetComponent<PhotonView>().IsMine) ah.Ult_Dash(true); // the caster dashed already
				break;
			case Player.CharacterType.Yasuo:
				Yasuo ya = c.GetComponent<Yasuo>();
				if (skill == 1) ya.W(dir, bCrit, startPos);
				else if (skill == 2) ya.E(true);
				else if (skill == 3) ya.Use_R();
				else ya.Q(dir, bCrit, startPos); // 0, or 4: the Q held during the dash
				break;
		}
	}

	// the HP the champion's owner says, on every client
	[PunRPC]
	void SendHP(int hp)
	{
		Player c = GetComponent<Player>();
		// The owner's value replaces the local one, so both clients agree.
		c.CurrentHP = hp;
		c.CheckHP(true);
	}

	// a charged item is ready: Statikk (0,29) and Deadman (2,14) show it; Luden (1,13) has no ready effect, as in a solo battle
	[PunRPC]
	void ChargingItem(int playerIndex, int itemType, int itemIndex)
	{
		Player c = GameEngine.Players[playerIndex];
		if (itemType == 0 && itemIndex == 29)
		{
			SoundManager.PlaySound(Global.SFX, 54);
			for (int i = 0; i < c.Stattik_ReadyEffect.Length; i++)
				c.Stattik_ReadyEffect[i].SetActive(true);
		}
		else if (itemType == 2 && itemIndex == 14)
		{
			c.Deadman_Effect.SetActive(true);
		}
	}

	[PunRPC]
	void ChargingYasuoPassive(int playerIndex, float guage)
	{
		Yasuo y = GameEngine.Players[playerIndex].GetComponent<Yasuo>();
		y.Yasuo_PassiveGuage = guage;
		// guage runs from 0 to 100, so 50 fills half the bar.
		y.HP_Bar.Yasuo_Guage_Bar.fillAmount = guage / 100;
	}

	// the mirror Leblanc's owner instantiated becomes her illusion on both clients
	[PunRPC]
	void LeblancIllusion(int playerIndex, int mirrorViewID)
	{
		GameEngine.engine.leblanc_illusion[playerIndex] = PhotonView.Find(mirrorViewID);
		GameEngine.Players[playerIndex].GetComponent<Leblanc>().CreateIllusion();
	}

	[PunRPC]
	void Charming(int viewID, float time)
	{
		// The target is found by view ID, so the same player is affected on every client whichever
		// view sent it.
		PhotonView.Find(viewID).GetComponent<Player>().Charmed(time, true);
	}

	[PunRPC]
	void Stun(int viewID, float time)
	{
		PhotonView.Find(viewID).GetComponent<Player>().Stuned(time, true);
	}

	[PunRPC]
	void Airborne(int viewID, float time)
	{
		PhotonView.Find(viewID).GetComponent<Player>().AirBorne(time, true);
	}

	[PunRPC]
	void Root(int viewID, float time)
	{
		PhotonView.Find(viewID).GetComponent<Player>().Rooted(time, true);
	}
}
