/*
 * Fills an icon and a number label for one mail reward. The reward's typeEnum decides which
 * subclass it is cast to, which count field is shown, and which icon name is loaded through
 * HomeCommMethod. Skin and hero rewards find their icon in the skin shop or role table through
 * indexMap. A type that matches none of the branches leaves both controls unchanged.
 */
using UnityEngine.UI;
using StringMail;
using Home;
using Table;


public class RewardUtil
{
    public static void SetImgNum(MailParent mp, Image icon, Text num)
    {
        // Each branch casts with as after checking typeEnum, so the type code and the runtime
        // class are expected to agree.
        if (mp.typeEnum == MyEnum.MAILEXP)
        {
            MailExp mailExp = mp as MailExp;
            num.text = mailExp.expCount.ToString();
            icon.sprite = HomeCommMethod.GetCurrencyIconSprite("Icon_exp");
        }
        else if (mp.typeEnum == MyEnum.MAILDIAMOND)
        {
            MailDiamond mailDiamond = mp as MailDiamond;
            num.text = mailDiamond.diamondCount.ToString();
            icon.sprite = HomeCommMethod.GetCurrencyIconSprite("Icon_diamond");
        }
        else if (mp.typeEnum == MyEnum.MAILGOLD)
        {
            MailGold mailGold = mp as MailGold;
            num.text = mailGold.goldCount.ToString();
            icon.sprite = HomeCommMethod.GetCurrencyIconSprite("Icon_gold");
        }
        else if (mp.typeEnum == MyEnum.MAILITEM)
        {
            MailItem mailItem = mp as MailItem;
            num.text = mailItem.itemCount.ToString();
            icon.sprite = HomeCommMethod.GetCurrencyIconSprite("Icon_gold");
        }
        else if (mp.typeEnum == MyEnum.MAILHEROEXP)
        {
            MailHeroExp mailHeroExp = mp as MailHeroExp;
            num.text = mailHeroExp.expCount.ToString();
            icon.sprite = HomeCommMethod.GetCurrencyIconSprite("Icon_Big_heroExp");
        }
        else if (mp.typeEnum == MyEnum.MAILBOX)
        {
            MailBox mailBox = mp as MailBox;
            num.text = mailBox.boxCount.ToString();
            icon.sprite = HomeCommMethod.GetCurrencyIconSprite("Icon_Big_heroExp");
        }
        else if (mp.typeEnum == MyEnum.MAILSKINTICKET)
        {
            MailSkinTicket mailSkinTicket = mp as MailSkinTicket;
            num.text = mailSkinTicket.goldCount.ToString();
            icon.sprite = HomeCommMethod.GetCurrencyIconSprite("Icon_skinTicket");
        }
        else if (mp.typeEnum == MyEnum.MAILSKIN)
        {
            MailSkin mailSkin = mp as MailSkin;
            SkinShop skinShop = GameTableManager.instance.GetTable<SkinShop>();
            // indexMap converts the skin id into a position in configs, and the config at that
            // position supplies the icon name.
            SkinShop.Config config = skinShop.configs[skinShop.indexMap[mailSkin.skinId]];
            num.text = mailSkin.skinId.ToString();
            icon.sprite = HomeCommMethod.GetCurrencyIconSprite(config.icon);
        }
        else if (mp.typeEnum == MyEnum.MAILHERO)
        {
            MailHero mailHero = mp as MailHero;
            RoleTable roleTable = GameTableManager.instance.GetTable<RoleTable>();
            // The hero id goes through indexMap to a position in the role table's configs, whose
            // icon name is then loaded; the label shows heroCount.
            RoleTable.Config config = roleTable.configs[roleTable.indexMap[mailHero.heroID]];
            num.text = mailHero.heroCount.ToString();
            icon.sprite = HomeCommMethod.GetCurrencyIconSprite(config.icon);
        }
    }
}
