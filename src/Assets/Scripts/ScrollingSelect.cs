/*
 * Champion picker in a scrolling list. Whichever SelectScroll_Object enters this trigger becomes
 * the selection and is copied to UIManager.nSelectChampion. The price or unlock text and the
 * action button are then updated.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollingSelect : MonoBehaviour
{
    private SelectScroll_Object selected;

    public UILabel txt_CharacterPrice;

    public UILabel txt_Get;

	void OnTriggerEnter2D(Collider2D col)
	{
        if (col.GetComponent<SelectScroll_Object>() != null)
        {
            this.selected = col.GetComponent<SelectScroll_Object>();
            UIManager.nSelectChampion = this.selected.index;
            CheckButtonState();
        }
    }

    /// <summary>
    /// selected is set only by the trigger, so calling this before any trigger dereferences null.
    /// </summary>
    public void CheckButtonState()
    {
        // Champions 4 and 6 show an unlock text instead of a price, and champion 4's text is
        // formatted with the player's PVP wins.
        switch (this.selected.index)
        {
            default:
                this.txt_CharacterPrice.gameObject.SetActive(true);
                this.txt_Get.gameObject.SetActive(false);
                this.txt_CharacterPrice.text = Global.Champion_Base[this.selected.index].price.ToString();
                break;
            case 4:
                this.txt_CharacterPrice.gameObject.SetActive(false);
                this.txt_Get.gameObject.SetActive(true);
                Global.sb.Remove(0, Global.sb.Length);
                this.txt_Get.text = Global.sb.AppendFormat(Global.Strings[148].text,Global.pData.pvp_win).ToString();
                break;
            case 6:
                this.txt_CharacterPrice.gameObject.SetActive(false);
                this.txt_Get.gameObject.SetActive(true);
                this.txt_Get.text = Global.Strings[149].text;
                break;
        }

        // All buttons are hidden, then exactly one is shown: [1] for the champion already in use,
        // [0] for an owned one, [2] otherwise. The array therefore needs at least three entries.
        for(int i = 0; i < UIManager.uiManager.CharacterListButton.Length; i++)
        {
            UIManager.uiManager.CharacterListButton[i].SetActive(false);
        }

        if(this.selected.index == Global.pData.selected_champ)
        {
            UIManager.uiManager.CharacterListButton[1].SetActive(true);
        }
        else if(Global.pData.CheckOwnChampion(UIManager.nSelectChampion))
        {
            UIManager.uiManager.CharacterListButton[0].SetActive(true);
        }
        else
        {
            UIManager.uiManager.CharacterListButton[2].SetActive(true);
        }
    }
}
