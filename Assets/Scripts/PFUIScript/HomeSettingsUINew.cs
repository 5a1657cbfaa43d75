/*
 * Settings screen for music, sound effects, language and logging out. Start hides parts of the
 * main panel on first run, tracked by isSetUI. It also sets the music and sound toggles from the
 * AudioManager volumes and picks the language icon from the saved language key. Each toggle
 * handler changes the volume, saves it to PlayerPrefs and keeps its pair of flags and images
 * opposite. onBackClick destroys the screen and restores the main panel only when Start had hidden
 * it.
 */
using Logic;
using Home;
using com.storm.message.player;
using System;
using System.Collections.Generic;
using Table;
using UnityEngine;
using UnityEngine.UI;

public class HomeSettingsUINew :PFUI.TUINode<HomeSettingsUI>
{
    HomeSystem system;
    /// <summary>
    /// True until Start hides the main panel parts. onBackClick reads false as the sign that it
    /// must restore them, then sets it back to true.
    /// </summary>
    public bool isSetUI = true;

    public const string RES_NAME = "UI/HomeSettingsUINew";

    public Image img_MusicOpen;
    public Image img_MusicClose;
    public Image img_SoundEffectOpen;
    public Image img_SoundEffectClose;
    /// <summary>
    /// 语言Image
    /// </summary>
    public Image img_Language;

    /// <summary>
    /// 是否背景音乐开
    /// </summary>
    bool __isMusicOpen;
    /// <summary>
    /// 是否背景音乐关
    /// </summary>
    bool __isMusicClose;
    /// <summary>
    /// 是否音效开
    /// </summary>
    bool __isSoundEffectOpen;
    /// <summary>
    /// 是否音效关
    /// </summary>
    bool __isSoundEffectClose;

    void Start()
    {
        system = GameRoot.instance.currentGameState as HomeSystem;

        if (isSetUI)
        {
            system.mainPannel.playerFooterUI.MoveHidden();
            system.mainPannel.playerTopUI.MoveHidden();
            system.mainPannel.playerHeadUI.panelButton.SetActive(false);
            system.mainPannel.playerHeadUI.panelBackMain.SetActive(true);
            system.mainPannel.playerHeadUI.panelGold.SetActive(false);
            system.mainPannel.playerHeadUI.panelGem.SetActive(false);
            system.mainPannel.playerHeadUI.objs.Add(gameObject);
            isSetUI = false;
        }

        // Music counts as on at volume 0.6 or above, the same value OnClickMusicOpen sets; e.g. a
        // volume of 0.5 shows the off state.
        if (Audio.AudioManager.instance.musicVolume >= 0.6f)
        {
            __isMusicOpen = true;
            img_MusicOpen.gameObject.SetActive(true);
            __isMusicClose = false;
            img_MusicClose.gameObject.SetActive(false);
        }
        else
        {
            __isMusicOpen = false;
            img_MusicOpen.gameObject.SetActive(false);
            __isMusicClose = true;
            img_MusicClose.gameObject.SetActive(true);
        }

        // Sound effects use a 0.9 threshold while OnClickSoundEffectOpen sets 1, so any volume
        // from 0.9 to 1 shows as on.
        if (Audio.AudioManager.instance.soundEffectVolume >= 0.9f)
        {
            __isSoundEffectOpen = true;
            img_SoundEffectOpen.gameObject.SetActive(true);
            __isSoundEffectClose = false;
            img_SoundEffectClose.gameObject.SetActive(false);
        }
        else
        {
            __isSoundEffectOpen = false;
            img_SoundEffectOpen.gameObject.SetActive(false);
            __isSoundEffectClose = true;
            img_SoundEffectClose.gameObject.SetActive(true);
        }

        string lan = PlayerPrefs.GetString("lan_k");
        LanguageCnTable table = GameTableManager.instance.GetTable<LanguageCnTable>();
        Dictionary<string, string> dic = table.languageDic;
        // With no saved language the "des" entry is used. The dictionary indexer throws if that
        // key, or the saved language, is not in the table.
        if (string.IsNullOrEmpty(lan))
        {
            img_Language.sprite = Resources.Load<Sprite>(dic["des"]);
        }
        else
        {
            img_Language.sprite = Resources.Load<Sprite>(dic[lan]);
        }
    }

    /// <summary>
    /// 背景音乐打开
    /// </summary>
    public void OnClickMusicOpen()
    {
        // Pressing an already active toggle does nothing. Otherwise the flags and images flip, the
        // volume changes and the value is stored under "mv_k" in PlayerPrefs.
        if (__isMusicOpen)
        {

        }
        else
        {
            __isMusicOpen = true;
            img_MusicOpen.gameObject.SetActive(true);
            __isMusicClose = false;
            img_MusicClose.gameObject.SetActive(false);
            Audio.AudioManager.instance.musicVolume = 0.6f;
            PlayerPrefs.SetFloat("mv_k", 0.6f);
        }
    }

    /// <summary>
    /// 背景音乐关闭
    /// </summary>

    public void OnClickMusicClose()
    {
        if (__isMusicClose)
        {

        }
        else
        {
            __isMusicOpen = false;
            img_MusicOpen.gameObject.SetActive(false);
            __isMusicClose = true;
            img_MusicClose.gameObject.SetActive(true);
            Audio.AudioManager.instance.musicVolume = 0f;
            PlayerPrefs.SetFloat("mv_k", 0f);
        }
    }

    /// <summary>
    /// 音效开
    /// </summary>
    public void OnClickSoundEffectOpen()
    {
        // Same pattern for sound effects, stored under "sev_k" as 1 or 0.
        if (__isSoundEffectOpen)
        {

        }
        else
        {
            __isSoundEffectOpen = true;
            img_SoundEffectOpen.gameObject.SetActive(true);
            __isSoundEffectClose = false;
            img_SoundEffectClose.gameObject.SetActive(false);
            Audio.AudioManager.instance.soundEffectVolume = 1f;
            PlayerPrefs.SetFloat("sev_k", 1);
        }
    }

    /// <summary>
    /// 音效关
    /// </summary>
    public void OnClickSoundEffectClose()
    {
        if (__isSoundEffectClose)
        {

        }
        else
        {
            __isSoundEffectOpen = false;
            img_SoundEffectOpen.gameObject.SetActive(false);
            __isSoundEffectClose = true;
            img_SoundEffectClose.gameObject.SetActive(true);
            Audio.AudioManager.instance.soundEffectVolume = 0f;
            PlayerPrefs.SetFloat("sev_k", 0f);
        }
    }

    /// <summary>
    /// 新手教程
    /// </summary>

    public void OnClickConnect()
    {
        // Only shows a localized message box.
        MessageBox.Instance().ShowMsgBox(CommMethod.GetStrLanguage(139049));
    }

    /// <summary>
    /// 切换语言
    /// </summary>
    public void OnClickLanguage()
    {
        GameObject go = UnityEngine.Object.Instantiate(Resources.Load("UI/LanguageSetUIPanel")) as GameObject;
        // Parents the language panel under the pop-up layer of the UI root, so it is not destroyed
        // along with this screen.
        go.transform.SetParent(GameRoot.instance.uiRoot.GetChild(CommStaticVariable.PopUp_ThirdHierarchy), false);
    }

    /// <summary>
    /// 退出账号
    /// </summary>
    public void OnExitLogin()
    {
        // Cleared in both branches. When not connected, the client switches straight to the login
        // state instead of asking the server.
        GameRoot.isReLogin = false;
        if (GameRoot.instance.IsConnected())
        {
            Back2LoginRequest request = new Back2LoginRequest();
            GameRoot.instance.SendData(request.cmd, request);
        }
        else
        {
            GameRoot.instance.SetGameState(GameState.GAME_LOGIN);
        }

    }

	public void onBackClick()
	{
        // Destroy is deferred to the end of the frame, so the restore steps below still run.
        GameObject.Destroy(gameObject);
	
        // Restores the main UI only if Start hid it, then flags the red dots for refresh.
        if (!isSetUI)
        {
            system.mainPannel.OnOpenMainUI();
            system.mainPannel.playerHeadUI.panelGold.SetActive(true);
            system.mainPannel.playerHeadUI.panelGem.SetActive(true);
            isSetUI = true;
            RedDotModel.Single.IsRefRedDot = true;
        }
        
	}

    
}
