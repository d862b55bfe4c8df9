/*
 * Fills one player's card on the PVP loading screen from the Champion c: name label color, tier
 * badge, portrait, level, and the sprites and levels of equipped items. When enabled with no
 * champion, it leaves any connected room and loads MainScene instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Photon.Pun;

public class PVP_LoadingInfo : MonoBehaviour
{
    public Champion c;
    public GameObject Info;

    public UISprite img_portrait;

    public UISprite img_tier;

    public UISprite[] img_items;

    public UISprite img_ping;

    public UILabel txt_level;
    public UILabel txt_champ;

    public UILabel[] txt_itemLevel;

    public UILabel txt_ping;


    public bool isMe;

    private void OnEnable()
    {
        if (c == null)
        {
            if (PhotonNetwork.IsConnected)
            {
                EZ_PhotonNetwork.ez_network.LeaveRoom();
            }
            SceneManager.LoadScene("MainScene");
            return;
        }
        Setting();
    }

    private void Setting()
    {
        // For the local player the tier comes from the saved pvp_rating; for the opponent it comes
        // from c.rating.
        if (isMe)
        {
            txt_champ.color = Color.green;
            txt_champ.text = Global.Strings[14].text;
            Global.CheckTier(Global.pData.pvp_rating, img_tier, null, null, true);
        }
        else
        {
            txt_champ.color = Color.red;
            txt_champ.text = Global.Strings[13].text;
            Global.CheckTier(c.rating, img_tier, null, null, true);
        }

        img_portrait.spriteName = "portrait_" + c.index;

        this.txt_level.text = "Lv." + c.level;

        // Assumes c.equip and txt_itemLevel are at least as long as img_items. Slots with level 0
        // or below stay hidden. A shown slot uses the sprite "type_index", so type 2 index 5 gives
        // "2_5".
        for(int i = 0; i < img_items.Length; i++)
        {
            img_items[i].gameObject.SetActive(false);
            txt_itemLevel[i].text = string.Empty;
            if (c.equip[i].level > 0)
            {
                img_items[i].gameObject.SetActive(true);
                img_items[i].spriteName = c.equip[i].type + "_" + c.equip[i].index;
                txt_itemLevel[i].text = c.equip[i].level.ToString();
            }
        }
    }
}
