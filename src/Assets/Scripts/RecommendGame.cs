/*
 * One entry in the list of recommended apps. It shows a title, description, icon and reward, with
 * a reward button until the reward is claimed and a play button after. GetDownload checks whether
 * the app for this index is installed. If it is, GetInstallReward grants the reward once,
 * recording it in Global.pData.RecommendGame, and later calls open the store listing. If it is not
 * installed, the store listing opens so it can be installed. The light version pays in ip instead
 * of rp and uses its own amounts.
 */
using UnityEngine;

public class RecommendGame : MonoBehaviour
{
    public int index;
    public int rp;
    public UILabel txt_Title;
    public UILabel txt_Description;
    public UILabel txt_rp;
    public UISprite img_icon;

    public UILabel txt_Download;
    public UILabel txt_Play;
    public GameObject getRP;
    public GameObject goGame;

    public UIGrid grid;

	private void Start()
	{
        // Light-version amounts replace the inspector value for indices 0 to 3; index 4 keeps its
        // inspector rp.
        if (Global.global.isLightVersion)
        {
            switch (this.index)
            {
                case 0:
                    this.rp = 5000;
                    break;
                case 1:
                    this.rp = 3000;
                    break;
                case 2:
                    this.rp = 3000;
                    break;
                case 3:
                    this.rp = 3000;
                    break;
            }
        }

        this.txt_Download.text = Global.Strings[146].text;
        this.txt_Play.text = Global.Strings[147].text;
        // index must be valid for Global.RecommendGame, Global.RecommendDescript and
        // Global.pData.RecommendGame.
        this.txt_Title.text = Global.RecommendGame[this.index].text;
        this.txt_Description.text = Global.RecommendDescript[this.index].text;
        this.img_icon.spriteName = "Recommend_" + this.index;

        Setting();
        // Entry 4 is hidden unless Global.Language is 0, and the grid component is enabled at the
        // same time.
        if(this.index == 4 && Global.Language != 0)
        {
            this.gameObject.SetActive(false);
            this.grid.enabled = true;
        }
	}
    public void Setting()
    {
        this.txt_rp.text = "+" + this.rp;

        // Claimed entries show goGame and unclaimed ones show getRP; exactly one of the two is
        // active.
        if (Global.pData.RecommendGame[this.index])
        {
            this.getRP.SetActive(false);
            this.goGame.SetActive(true);
        }
        else
        {
            this.getRP.SetActive(true);
            this.goGame.SetActive(false);
        }
    }
    public void GetDownload()
    {
        // Each index maps to one package id. An index outside 0 to 4 only refreshes the buttons.
        switch (this.index)
        {
            case 0:
                if (Global.checkPackageAppIsPresent("com.Brisavio.CoinHeroes"))
                {
                    GetInstallReward(this.index);
                }
                else
                {
                    Application.OpenURL("market://details?id=com.Brisavio.CoinHeroes");
                }
                break;
            case 1:
                if (Global.checkPackageAppIsPresent("com.brisavio.stellarfox"))
                {
                    GetInstallReward(this.index);
                }
                else
                {
                    Application.OpenURL("market://details?id=com.brisavio.stellarfox");
                }
                break;
            case 2:
                if (Global.checkPackageAppIsPresent("com.zalmeren.lolrande"))
                {
                    GetInstallReward(this.index);
                }
                else
                {
                    Application.OpenURL("market://details?id=com.zalmeren.lolrande");
                }
                break;
            case 3:
                if (Global.checkPackageAppIsPresent("com.Zalvovex.MasterOfGrab"))
                {
                    GetInstallReward(this.index);
                }
                else
                {
                    Application.OpenURL("market://details?id=com.Zalvovex.MasterOfGrab");
                }
                break;
            case 4:
                if (Global.checkPackageAppIsPresent("com.BrisavioGames.HeroesDefense"))
                {
                    GetInstallReward(this.index);
                }
                else
                {
                    Application.OpenURL("market://details?id=com.BrisavioGames.HeroesDefense");
                }
                break;
        }
        // Refreshes right away, so a reward granted just now swaps getRP for goGame.
        Setting();
    }

    /// <summary>
    /// The parameter shadows the index field; GetDownload passes the field, so the two agree there.
    /// </summary>
    public void GetInstallReward(int index)
    {
        if (!Global.pData.RecommendGame[index])            // 첫 다운로드일 때
        {
            // The flag is set before paying out, so any later call takes the else branch instead
            // of paying again.
            Global.pData.RecommendGame[index] = true;

            SoundManager.PlaySound(Global.SFX, 20);
            Global.sb.Remove(0, Global.sb.Length);
            // The amount rp is paid as ip in the light version and as rp otherwise. Each case has
            // its own notice string, formatted with the amount.
            if (Global.global.isLightVersion)
            {
                Global.GetIP(rp);
                Global.SetNoticeAlarm(Global.sb.AppendFormat(Global.Strings[142].text, rp).ToString());
            }
            else
            {
                Global.GetRP(rp);
                Global.SetNoticeAlarm(Global.sb.AppendFormat(Global.Strings[25].text, rp).ToString());
            }
        }
        else                                               // 다운받아 놀 수 있을 때
        {
            // Once the reward is claimed, the button only opens the store listing for the same
            // package.
            switch (index)
            {
                case 0:
                    Application.OpenURL("market://details?id=com.Brisavio.CoinHeroes");
                    break;
                case 1:
                    Application.OpenURL("market://details?id=com.brisavio.stellarfox");
                    break;
                case 2:
                    Application.OpenURL("market://details?id=com.zalmeren.lolrande");
                    break;
                case 3:
                    Application.OpenURL("market://details?id=com.Zalvovex.MasterOfGrab");
                    break;
                case 4:
                    Application.OpenURL("market://details?id=com.BrisavioGames.HeroesDefense");
                    break;
            }
        }
    }
    /// <summary>
    /// Coroutine that, after a one-second wait, sets the claimed flag and pays the same reward as
    /// the first branch of GetInstallReward.
    /// </summary>
    System.Collections.IEnumerator GetReward()
    {
        yield return new WaitForSeconds(1.0f);

        SoundManager.PlaySound(Global.SFX, 20);

        Global.pData.RecommendGame[this.index] = true;

        if (Global.global.isLightVersion)
        {
            Global.GetIP(rp);
            Global.SetNoticeAlarm(Global.sb.AppendFormat(Global.Strings[142].text, rp).ToString());
        }
        else
        {
            Global.GetRP(rp);
            Global.SetNoticeAlarm(Global.sb.AppendFormat(Global.Strings[25].text, rp).ToString());
        }
    }
}
