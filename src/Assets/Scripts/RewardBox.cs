/*
 * One reward box slot button, bound by index to Global.pData.boxSlot. BoxSetting redraws it from
 * the slot. An occupied slot is clickable, shows the box sprite for its tier, and shows an alarm
 * once its timer has run out. An empty slot is dimmed, disabled and labelled. OpenBox hands the
 * slot to GetItemPanel and opens it.
 */
using UnityEngine;

public class RewardBox : MonoBehaviour
{
    public int index;  // 몇번째 상자인가

    public UILabel OpenText;

    public UISprite img_box;

    public UILabel txt_State;

    public GameObject Alarm; // 상자 열수있음 알림

	public bool bAvailable;

    public void BoxSetting()
    {
        if(!Global.pData.boxSlot[index].bEmpty)
        {
            this.GetComponent<UIButton>().enabled = true;
            this.GetComponent<UISprite>().alpha = 1.0f;
            img_box.color = Color.white;
            this.txt_State.gameObject.SetActive(false);
            // remainTime at or below zero means the box is ready, and OpenText is only set in that
            // case.
            if(Global.pData.boxSlot[index].remainTime <= 0)
            {
                this.OpenText.text = Global.Strings[16].text;
                this.Alarm.SetActive(true);
            }
            else
            {
                this.Alarm.SetActive(false);
            }
            this.img_box.spriteName = "box_" + Global.pData.boxSlot[index].tier;
        }
        else
        {
            this.Alarm.SetActive(false);
            this.GetComponent<UIButton>().enabled = false;
            this.GetComponent<UISprite>().alpha = 0.5f;
            this.img_box.spriteName = "box_"+ 0;
            img_box.color = Color.black;
            this.txt_State.gameObject.SetActive(true);
            this.txt_State.text = Global.Strings[15].text;
            this.OpenText.text = string.Empty;
        }
    }

    public void OpenBox()
    {
        // Only occupied slots open. remainTime is not checked here, and bAD is cleared before the
        // panel opens.
        if (!Global.pData.boxSlot[index].bEmpty)
        {
            UIManager.uiManager.GetItem_Panel.GetComponent<GetItemPanel>().bAD = false;
            UIManager.uiManager.GetItem_Panel.GetComponent<GetItemPanel>().index = index;
            UIManager.uiManager.GetItem_Panel.GetComponent<GetItemPanel>().boxTier = Global.pData.boxSlot[index].tier;
            Global.OpenUI(UIManager.uiManager.GetItem_Panel);
        }
    }
}
