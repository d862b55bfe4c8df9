/*
 * Ranked PVP popup. Start shows MMR, the win/loss record, tier and the search fee. SearchingPVP
 * starts matchmaking through EZ_PhotonNetwork if the player has at least Global.pvp_gold ip. While
 * Global.bSearchingPlayer is set and no match is accepted, FixedUpdate counts and shows the
 * elapsed search time. CancelPVP ends a network or AI search, restores the search button and
 * closes the matching panel if it is open. PVP_MatchingPanel calls CancelPVP on timeout and sets
 * bAccept on accept.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PVP_Popup : MonoBehaviour
{
    public UILabel txt_SearchingTimer;

    public long searchingTime;

    public GameObject btn_Search; // 매칭 돌리기
    public GameObject btn_Cancel; // 매칭 취소

    public UILabel txt_MMR;
    public UILabel txt_Tier;
    public UILabel txt_Winrate;
    public UISprite img_Tier;

    public UILabel txt_Search;
    public UILabel txt_Cancel;

    // 매칭 수락 버튼
    public UIButton btn_Accept;
    public UIButton btn_Decline;
    public GameObject lightver;

    public UISprite img_gold;
    public UILabel txt_Search_lightver;
    public UILabel txt_price;
    public bool bAccept;

    private void Start()
    {
        // The currency icon depends on the light version. The light-version search label is always
        // shown, and the regular one is hidden.
        if (Global.global.isLightVersion)
        {
            img_gold.spriteName = "img_Gold";
        }
        else
        {
            img_gold.spriteName = "ip";
        }
        lightver.SetActive(true);
        txt_Search.gameObject.SetActive(false);
        txt_Search_lightver.text = Global.Strings[132].text;
        this.txt_price.text = Global.pvp_gold.ToString();

        float temp_winRate = 0;
        // Guards against dividing by zero when no games have been played. For example, 3 wins and
        // 1 loss give 75, shown as 75.0.
        if(Global.pData.pvp_win + Global.pData.pvp_lose > 0)
        {
            temp_winRate = ((float)Global.pData.pvp_win / (Global.pData.pvp_win + Global.pData.pvp_lose)) * 100f;
        }

        this.txt_Search.text = Global.Strings[132].text;
        this.txt_Cancel.text = Global.Strings[106].text;

        this.txt_MMR.text = "MMR " + Global.pData.pvp_rating.ToString(); 
        // Global.sb is a shared builder, so it is cleared before each use.
        Global.sb.Remove(0, Global.sb.Length);
        this.txt_Winrate.text = Global.sb.AppendFormat("{0}W {1}L({2}%)", Global.pData.pvp_win, Global.pData.pvp_lose,temp_winRate.ToString("N1")).ToString();

        Global.CheckTier(Global.pData.pvp_rating, img_Tier, txt_Tier, null, false);
    }

    private void FixedUpdate()
    {
        if (bAccept)
            return;
        if (Global.bSearchingPlayer)
        {
            if (!this.txt_SearchingTimer.gameObject.activeInHierarchy)
            {
                this.txt_SearchingTimer.gameObject.SetActive(true);
            }
            if (!this.btn_Cancel.activeInHierarchy)
            {
                this.btn_Cancel.SetActive(true);
            }

            // In FixedUpdate, Time.deltaTime is the fixed step, and dividing it by timeScale gives
            // real seconds. Multiplying by 10,000,000 converts seconds to TimeSpan ticks. Example:
            // a 0.02 step at timeScale 0.5 adds 0.04 seconds.
            searchingTime += (long)(Time.deltaTime / Time.timeScale * (10000000));

            TimeSpan elapsedTimeSpan = TimeSpan.FromTicks(searchingTime);
            // TimeSpan.Minutes wraps every hour, so 61 minutes 5 seconds shows as 01:05.
            txt_SearchingTimer.text = string.Format("{0:D2}:{1:D2}", elapsedTimeSpan.Minutes, elapsedTimeSpan.Seconds);
        }
        else
        {
            if (this.txt_SearchingTimer.gameObject.activeInHierarchy)
            {
                this.txt_SearchingTimer.gameObject.SetActive(false);
            }
        }
    }

    public void SearchingPVP()
    {
        // The fee is only compared here, not spent.
        if (Global.pData.ip >= Global.pvp_gold)
        {
            Searching();
        }
        else
        {
            SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Ani_Failed);
            if (Global.global.isLightVersion)
            {
                Global.SetNoticeAlarm(Global.Strings[141].text);
            }
            else
            {
                Global.SetNoticeAlarm(Global.Strings[26].text);
            }
        }
    }
    void Searching()
    {
        SoundManager.PlaySound(Global.SFX, 64);

        this.btn_Search.SetActive(false);
        this.searchingTime = 0;
        
        this.txt_SearchingTimer.gameObject.SetActive(true);


        // The tier is stored on the network object before matching starts.
        EZ_PhotonNetwork.ez_network.tier = Global.pData.pvp_tier;
        EZ_PhotonNetwork.ez_network.MatchingRankGame(Global.pData.pvp_tier);
    }


    public void CancelPVP()
    {
        // An AI match has no network search to cancel, so only local state is cleared. The notice
        // appears only if a search was running.
        if (!Global.bPlay_pvp_ai)
        {
            EZ_PhotonNetwork.ez_network.MatchCanceled();
        }
        else
        {
            if (Global.bSearchingPlayer)
            {
                Global.SetNoticeAlarm(Global.Strings[37].text);
            }
            Global.bSearchingPlayer = false;
            Global.EnemyChampion = null;
        }
        this.txt_SearchingTimer.gameObject.SetActive(false);
        this.btn_Search.SetActive(true);
        this.btn_Cancel.SetActive(false);


        // Closing an open matching panel re-enables the accept and decline buttons for the next
        // match. A different sound plays when no panel was open.
        if (UIManager.uiManager.MatchingPanel.activeInHierarchy)
        {
            SoundManager.PlaySound(Global.SFX, 65);
            Global.ClosePopup(UIManager.uiManager.MatchingPanel);
            this.btn_Accept.enabled = true;
            this.btn_Accept.GetComponent<UISprite>().alpha = 1;
            this.btn_Decline.enabled = true;
            this.btn_Decline.GetComponent<UISprite>().alpha = 1;
        }
        else
        {
            SoundManager.PlaySound(Global.SFX, 66);
        }
    }
}
