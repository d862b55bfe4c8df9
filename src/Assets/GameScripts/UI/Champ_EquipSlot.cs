/*
 * Shows one champion equipment slot. Setting dims the placeholder and hides the item view when no
 * item is set; otherwise it looks up the item's level and shows its sprite and level. Clicking an
 * empty slot opens the second main tab. Clicking a filled slot unequips the item, passes its price
 * to Global.GetIP, saves the champion, and refreshes the info panel and this slot.
 */
using UnityEngine;
public class Champ_EquipSlot : MonoBehaviour {

    public int index;

    public ItemData item;
    public bool bEmpty;

    public UISprite img_Item;

    public GameObject Empty;

    public GameObject ItemSlot;

    public UILabel txt_Level;
    int level;

    public void Setting()
    {
        if(item == null)
        {
            Empty.GetComponent<UISprite>().alpha = 0.7f;
            bEmpty = true;
        }
        else
        {
            Empty.GetComponent<UISprite>().alpha = 1f;
            level = Global.GetMyItemListInfo(item.type)[item.index].level;
            bEmpty = false;
        }

        ItemSlot.SetActive(!bEmpty);

        if (!bEmpty)
        {
            // The sprite name is the item's type and index joined by an underscore.
            img_Item.spriteName = item.type + "_" + item.index;
            txt_Level.text = level+"";
        }

    }

    void Start()
    {
        if (Global.global.isLightVersion)
        {
            txt_Level.transform.parent.gameObject.SetActive(false);
        }

        Setting();
    }

    public void OnClick()
    {
        if (bEmpty)
        {
            if (UIManager.uiManager.MainUI[1].activeInHierarchy == false)
            {
                UIManager.uiManager.MainMenu(UIManager.uiManager.Tabs[1]);
            }
        }
        else
        {
            SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Ani_Failed);

            Global.GetIP(item.price);
            item = null;
            Global.MySelectedChampion.equip[index] = new Item();
            Global.SetMyChampion();

            UIManager.uiManager.c_info.champ = Global.MyChampion;
            UIManager.uiManager.c_info.CheckChampionStatus();

            Setting();
        }
    }

}
