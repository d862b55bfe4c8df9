/*
 * Friend match popup. A room name typed by the player is either created or joined through
 * EZ_PhotonNetwork, and the create/join buttons are hidden while that runs. Update shows the
 * cancel button once Global.bSearchingPlayer is set. MatchCancel stops the search and restores the
 * buttons. Each enable resets the popup to the buttons-only state.
 */
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PVP_Friend : MonoBehaviour
{
    public static PVP_Friend pvp_friend;

    public UILabel txt_roomname;

    public GameObject friend_buttons;
    public GameObject btn_Cancel; // 매칭 취소
    private long searchingTime;

    public UILabel txt_join;
    public UILabel txt_create;
    public UILabel txt_cancel;
    public UILabel txt_description;

    private void Start()
    {
        txt_join.text = Global.Strings[120].text;
        txt_create.text = Global.Strings[121].text;
        txt_cancel.text = Global.Strings[106].text;
        txt_description.text = Global.Strings[122].text;
    }

    private void OnEnable()
    {
        friend_buttons.SetActive(true);
        btn_Cancel.SetActive(false);
    }

    private void Update()
    {
        // The cancel button waits for bSearchingPlayer to be set instead of appearing on the click
        // itself.
        if (Global.bSearchingPlayer)
        {
            if (!this.btn_Cancel.activeInHierarchy)
            {
                this.btn_Cancel.SetActive(true);
            }
        }
    }

    public void CreateFriendRoom()
    {
        // 방 생성
        if(txt_roomname.text.Length >= 2)
        {
            this.friend_buttons.SetActive(false);
            EZ_PhotonNetwork.ez_network.CreateFriendGame(txt_roomname.text);
        }
        else
        {
            SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Ani_Failed);
            Global.SetNoticeAlarm(Global.Strings[123].text);
        }
    }

    public void JoinFriendRoom()
    {
        if (txt_roomname.text.Length >= 2)
        {
            this.friend_buttons.SetActive(false);
            EZ_PhotonNetwork.ez_network.JoinFriendGame(txt_roomname.text);
        }
        else
        {
            SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Ani_Failed);
            Global.SetNoticeAlarm(Global.Strings[123].text);
        }
    }

    /// <summary>
    /// Cancels through the network and swaps the cancel button back for the create/join buttons.
    /// </summary>
    public void MatchCancel()
    {
        EZ_PhotonNetwork.ez_network.MatchCanceled();
        this.btn_Cancel.SetActive(false);
        this.friend_buttons.SetActive(true);
    }

    public void PopupClose()
    {
        Global.ClosePopup(this.gameObject);
    }
}
