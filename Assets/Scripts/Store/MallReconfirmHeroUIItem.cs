/*
 * Shows one reward entry from a shop refresh message. The item string is split on '#' into type,
 * id and amount. The amount is shown with a plus sign, and the type selects hero or skill-item
 * display. For a hero, the icon and quality frame come from the role table, and if the player owns
 * that hero, its experience toward the next level is shown as text and a slider. For an owned
 * skill item, the same is done from the skill table entry for its group and level; other types set
 * only the amount.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Table;
using GameUtils;

public class MallReconfirmHeroUIItem : MonoBehaviour
{
    public Image img_HeroIcon;
    public Image img_PropIcon;
    public TextMeshProUGUI txt_Num;

    public Image imgIcon;
    public Image imgQuality;
    /// <summary>
    /// Indexed by quality or rarity minus one, so a value of 1 uses the first sprite.
    /// </summary>
    public Sprite[] spritesQuality;
    public TextMeshProUGUI txt_Exp;
    public Slider sld_Exp;
    public Image img_ExpMax;

    private void Start()
    {
    }

    private void Update()
    {

    }

    /// <summary>
    /// 初始化商店刷新展示
    /// </summary>
    /// <param name="shopRefreshMsgInfo">Shop刷新消息信息</param>
    public void InitRefresh(com.storm.message.mall.ShopRefreshMsgInfo shopRefreshMsgInfo)
    {
        // Expects at least three parts; for example, hero#1001#5 gives type hero, id 1001 and the
        // label +5.
        string[] arrItem = shopRefreshMsgInfo.item.Split('#');
        txt_Num.text = "+" + arrItem[2];
        switch (arrItem[0])
        {
            case "hero":
                img_HeroIcon.gameObject.SetActive(true);
                img_PropIcon.gameObject.SetActive(false);

                RoleTable.Config heroTableData = GameRoot.instance.gamePlayer.heroManager.GetHeroTableData(int.Parse(arrItem[1]));
                imgIcon.sprite = Resources.Load(heroTableData.icon, typeof(Sprite)) as Sprite;
                imgQuality.sprite = spritesQuality[heroTableData.Quality - 1];
                if (GameRoot.instance.gamePlayer.heroManager.HeroMap.ContainsKey(arrItem[1]))
                {
                    HeroInfo heroInfo = GameRoot.instance.gamePlayer.heroManager.HeroMap[arrItem[1]];
                    HeroExp.Config heroExpModel = GameRoot.instance.gamePlayer.itemManager.GetHeroExpModel(heroInfo.level);
                    // Level 21 and above shows Max in yellow; lower levels show current over
                    // needed experience in white, such as 30/100.
                    if (heroInfo.level >= 21)
                    {
                        txt_Exp.text = "Max";
                        txt_Exp.color = Color.yellow;
                    }
                    else
                    {
                        txt_Exp.text = string.Format("{0}/{1}", heroInfo.exp, heroExpModel.exp1);
                        txt_Exp.color = Color.white;
                    }
                    // The ratio, for example 30 / 100 = 0.3, also chooses what is shown: at 1.0 or
                    // more the slider is hidden and the max image appears instead.
                    sld_Exp.value = (float)heroInfo.exp / (float)heroExpModel.exp1;
                    if (sld_Exp.value >= 1.0)
                    {
                        sld_Exp.gameObject.SetActive(false);
                        img_ExpMax.gameObject.SetActive(true);
                    }
                    else
                    {
                        sld_Exp.gameObject.SetActive(true);
                        img_ExpMax.gameObject.SetActive(false);
                    }
                }
                break;
            case "skillItem":
                img_HeroIcon.gameObject.SetActive(false);
                img_PropIcon.gameObject.SetActive(true);

                // Only a skill item the player owns gets its icon, frame and experience set; an
                // unowned one leaves those controls unchanged.
                if (GameRoot.instance.gamePlayer.itemManager.ItemSkillMap.ContainsKey(arrItem[1]))
                {
                    SkillItemInfo skillItemInfo = GameRoot.instance.gamePlayer.itemManager.ItemSkillMap[arrItem[1]];
                    SkillTable.Config skillModel = GameRoot.instance.gamePlayer.itemManager.GetSkillModel(skillItemInfo.GroupItemID, skillItemInfo.Level);
                    imgQuality.sprite = spritesQuality[skillModel.raity - 1];
                    imgIcon.sprite = GameTools.GetResource<Sprite>(skillModel.icon);
                    // A negative levelUpExp marks the top level, which is shown as Max and treated
                    // as a full bar.
                    if (skillModel.levelUpExp < 0)
                    {
                        txt_Exp.text = "Max";
                        txt_Exp.color = Color.yellow;
                    }
                    else
                    {
                        txt_Exp.text = skillItemInfo.Exp + "/" + skillModel.levelUpExp;
                        txt_Exp.color = Color.white;
                    }
                    sld_Exp.value = skillModel.levelUpExp < 0 ? 1 : (float)skillItemInfo.Exp / (float)skillModel.levelUpExp;
                    if (sld_Exp.value >= 1.0)
                    {
                        sld_Exp.gameObject.SetActive(false);
                        img_ExpMax.gameObject.SetActive(true);
                    }
                    else
                    {
                        sld_Exp.gameObject.SetActive(true);
                        img_ExpMax.gameObject.SetActive(false);
                    }
                }
                break;
        }
    }
}
