/*
 * Accept/decline countdown shown when a match is found. Update drains matchingTime in real time
 * and, unless the player has accepted, cancels through PVP_Popup.CancelPVP at zero. Accepting
 * flags both this panel and PVP_Popup, locks the buttons, and continues to the network room or the
 * AI match.
 */
using UnityEngine;
using UnityEngine.UI;

public class PVP_MatchingPanel : MonoBehaviour
{
    public UISprite LoadingBar;

    public float matchingTime;
    public bool bAccept;
    public UIButton btn_Accept;
    public UIButton btn_Decline;

    private void OnEnable()
    {
        this.btn_Accept.enabled = true;
        this.btn_Accept.GetComponent<UISprite>().alpha = 1;
        this.btn_Decline.enabled = true;
        this.btn_Decline.GetComponent<UISprite>().alpha = 1;
        this.bAccept = false;
    }

    private void Update()
    {
        if (this.bAccept)
            return;

        // Unscaled time keeps the countdown at real speed whatever Time.timeScale is. The bar
        // assumes a 10-second window: 10 seconds left is full, and 2.5 left is a quarter.
        matchingTime -= Time.unscaledDeltaTime;
        this.LoadingBar.fillAmount = matchingTime / 10;

        if (matchingTime <= 0)
        {
            BreakMatching();
        }
    }

    public void AcceptMatching()
    {
        SoundManager.PlaySound(Global.SFX, 64);
        UIManager.uiManager.PVPPopup.GetComponent<PVP_Popup>().bAccept = true;
        this.bAccept = true;
        this.LoadingBar.fillAmount = 0;
        this.btn_Accept.enabled = false;
        this.btn_Accept.GetComponent<UISprite>().alpha = 0.5f;
        this.btn_Decline.enabled = false;
        this.btn_Decline.GetComponent<UISprite>().alpha = 0.5f;

        if (!Global.bPlay_pvp_ai)
        {
            EZ_PhotonNetwork.ez_network.AcceptJoinRoom();
        }
        else
        {
            UIManager.uiManager.AcceptForLoadAI_PVP();
        }
    }

    public void BreakMatching()
    {
        UIManager.uiManager.PVPPopup.GetComponent<PVP_Popup>().CancelPVP();
    }
}
