/*
 * Slide-out home menu with log, top, mail and settings buttons. Start records the local x of the
 * widget and of each button, pushes the buttons to x = 240, slides the widget 280 units left, and
 * brings the buttons back one after another. Each button first closes the menu registered in
 * mainPannel.SettingUIWidget, then opens its own panel under a pop-up layer of the UI root.
 * Closing slides the widget back to its recorded x, destroys it when that tween completes, and
 * refreshes the mail badge on the player head UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PFUI;
using UnityEngine.UI;
using Home;
using TMPro;
using Logic;
using DG.Tweening;

public class HomeSettingUIWidget : MonoBehaviour
{
    /// <summary>
    /// Cached in Start from the current game state; SetMailNum and OnClickClose dereference it, so
    /// this widget is only used while HomeSystem is the current state.
    /// </summary>
    HomeSystem system;

    public GameObject obj_Log;
    public GameObject obj_Top;
    public GameObject obj_Mail;
    public GameObject obj_Setting;
    public GameObject obj_RedMail;
    public TextMeshProUGUI txt_MailNum;

    /// <summary>
    /// Local x positions captured in Start before any tween moves them; the show and hide tweens
    /// use them as targets.
    /// </summary>
    float oldPositionParent;
    float oldPositionLog;
    float oldPositionTop;
    float oldPositionMail;
    float oldPositionSetting;
   
    void Start()
    {
        system = GameRoot.instance.currentGameState as HomeSystem;
        oldPositionParent = this.gameObject.transform.localPosition.x;
        oldPositionLog = obj_Log.transform.localPosition.x;
        oldPositionTop = obj_Top.transform.localPosition.x;
        oldPositionMail = obj_Mail.transform.localPosition.x;
        oldPositionSetting = obj_Setting.transform.localPosition.x;
        // The buttons start out at x = 240 so the staggered tweens can slide each one back to its
        // recorded x.
        obj_Log.transform.localPosition = new Vector2(240,obj_Log.transform.localPosition.y);
        obj_Top.transform.localPosition = new Vector2(240, obj_Top.transform.localPosition.y);
        obj_Mail.transform.localPosition = new Vector2(240, obj_Mail.transform.localPosition.y);
        obj_Setting.transform.localPosition = new Vector2(240, obj_Setting.transform.localPosition.y);

        __MoveShow();

        SetMailNum();
    }

    private void SetMailNum()
    {
        // The head UI's mail badge is hidden while this menu shows the count itself; OnClickClose
        // calls the head UI's SetMailNum to bring it back.
        system.mainPannel.playerHeadUI.obj_RedMail.SetActive(false);
        if (RedDotModel.Single.Mail_RedDot > 0)
        {
            obj_RedMail.SetActive(true);
            // The display is capped: 150 shows as 99+, while counts from 1 to 99 show as the
            // number itself.
            if (RedDotModel.Single.Mail_RedDot > 99)
            {
                txt_MailNum.text = "99+";
            }
            else
            {
                txt_MailNum.text = RedDotModel.Single.Mail_RedDot.ToString();
            }
        }
        else
        {
            obj_RedMail.SetActive(false);
        }
    }

    /// <summary>
    /// 点击邮件
    /// </summary>
    public void OnClickMail()
    {
        HomeSystem homeSystem = GameRoot.instance.currentGameState as HomeSystem;
        // Closes whichever settings menu is registered, which may be this one, before the new
        // panel opens.
        if (homeSystem.mainPannel.SettingUIWidget != null)
        {
            HomeSettingUIWidget homeSettingUIWidget = homeSystem.mainPannel.SettingUIWidget.GetComponent<HomeSettingUIWidget>();
            homeSettingUIWidget.OnClickClose();
        }
        GameObject mail = Instantiate(Resources.Load("UI/Mail/MailUIPanel")) as GameObject;
        mail.transform.SetParent(GameRoot.instance.uiRoot.GetChild(CommStaticVariable.PopUp_ThirdHierarchy).transform, false);
    }
    /// <summary>
    /// 点击记录
    /// </summary>
    public void OnClickLog()
    {
        HomeSystem homeSystem = GameRoot.instance.currentGameState as HomeSystem;
        if (homeSystem.mainPannel.SettingUIWidget != null)
        {
            HomeSettingUIWidget homeSettingUIWidget = homeSystem.mainPannel.SettingUIWidget.GetComponent<HomeSettingUIWidget>();
            homeSettingUIWidget.OnClickClose();
        }

        GameObject logPanel = Instantiate(Resources.Load("UI/Log/LogUIPanel")) as GameObject;
        logPanel.transform.SetParent(GameRoot.instance.uiRoot.GetChild(CommStaticVariable.PopUp_ThirdHierarchy).transform, false);
    }
    /// <summary>
    /// 前十
    /// </summary>
    public void OnClickTop()
    {
        HomeSystem homeSystem = GameRoot.instance.currentGameState as HomeSystem;
        if (homeSystem.mainPannel.SettingUIWidget != null)
        {
            HomeSettingUIWidget homeSettingUIWidget = homeSystem.mainPannel.SettingUIWidget.GetComponent<HomeSettingUIWidget>();
            homeSettingUIWidget.OnClickClose();
        }


        GameObject topPanel = Instantiate(Resources.Load("UI/Top/TopUIPanel")) as GameObject;
        topPanel.transform.SetParent(GameRoot.instance.uiRoot.GetChild(CommStaticVariable.PopUp_SecondHierarchy).transform, false);

        // The top panel is stored on mainPannel so other code can reach the open instance.
        homeSystem.mainPannel.TopUIPanel = topPanel;
    }
    /// <summary>
    /// 点击设置
    /// </summary>
    public void OnClickSetting()
    {
        HomeSystem homeSystem = GameRoot.instance.currentGameState as HomeSystem;
        if (homeSystem.mainPannel.SettingUIWidget != null)
        {
            HomeSettingUIWidget homeSettingUIWidget = homeSystem.mainPannel.SettingUIWidget.GetComponent<HomeSettingUIWidget>();
            homeSettingUIWidget.OnClickClose();
        }

        // Settings are created through UINodeSystem rather than by instantiating a prefab
        // directly, then placed on the third pop-up layer.
        HomeSettingsUINew UI = UINodeSystem.instance.CreateUINode<HomeSettingsUINew>("UI/HomeSettingsUINew");
        UI.transform.SetParent(GameRoot.instance.uiRoot.GetChild(CommStaticVariable.PopUp_ThirdHierarchy), false);
    }

    void __MoveHidden()
    {
        // Tweens back to the x recorded in Start. The GameObject is destroyed only in the
        // completion callback, so the slide finishes before removal.
        Tweener _move = base.gameObject.transform.DOLocalMoveX(oldPositionParent, 0.2f).SetAutoKill(true);
        _move.OnComplete(__Des);
    }

    void __Des()
    {
        Destroy(this.gameObject);
    }

    void __MoveShow()
    {
        // Moves the widget 280 units left of its starting x over 0.2 s, while the coroutine
        // staggers the button tweens.
        Tweener _move = base.gameObject.transform.DOLocalMoveX(oldPositionParent - 280, 0.2f).SetAutoKill(true);
        StartCoroutine(__MoveShowButtons());
    }

    IEnumerator __MoveShowButtons()
    {
        // Indices 0 to 3 map to log, top, mail and settings in that order. The 0.1 s wait after
        // each one makes the buttons arrive one by one, with the last starting 0.3 s after the
        // first.
        for (int i = 0; i < 4; i++)
        {
            if (i == 0)
            {
                Tweener _move = obj_Log.transform.DOLocalMoveX(oldPositionLog, 0.2f).SetAutoKill(true);
            }
            else if (i == 1)
            {
                Tweener _move = obj_Top.transform.DOLocalMoveX(oldPositionTop, 0.2f).SetAutoKill(true);
            }
            else if (i == 2)
            {
                Tweener _move = obj_Mail.transform.DOLocalMoveX(oldPositionMail, 0.2f).SetAutoKill(true);
            }
            else if (i == 3)
            {
                Tweener _move = obj_Setting.transform.DOLocalMoveX(oldPositionSetting, 0.2f).SetAutoKill(true);
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
    public void OnClickClose()
    {
        __MoveHidden();
        // Restores the mail badge hidden in SetMailNum. This runs immediately, not after the hide
        // tween ends.
        system.mainPannel.playerHeadUI.SetMailNum();
    }
}
