/*
 * Settings panel. Each time ShowUI opens it, the invite code, an empty gift-code field, the
 * frame-rate and intimacy-invite toggles and both volume sliders are filled from current state.
 * Toggle state is shown by sprite: buttonSprites[0] with text 330046 means on, buttonSprites[1]
 * with 330045 means off, and each click handler reads the shown sprite to flip it. Volume changes
 * go to AudioManager and PlayerPrefs on every slider change.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using PFUI;
using com.storm.message;
using com.storm.message.player;
using Logic;

public class HomeSettingsUI : TUINode<HomeSettingsUI>
{
    public const string RES_NAME = "UI/HomeSettingsUI";

    public InputField uiGiftCode;
    public Text uiInviteCode;
    public Slider uiMusicVolumeSlider;
    public Slider uiSoundEffectVolumeSlider;

    public Sprite[] buttonSprites;
    public Image uiHighFrameBtnImage;
    public TextMeshProUGUI uiHighFrameBtnText;
    public Image uiIntimacyInviteBtnImage;
    public TextMeshProUGUI uiIntimacyInviteBtnText;
    public override void ShowUI(bool isShow)
    {
        base.ShowUI(isShow);
        if (isShow)
        {
            uiInviteCode.text = GameRoot.instance.gamePlayer.inviteCode;
            uiGiftCode.text = "";

            // Any target above 30 counts as on, e.g. 100 shows on while 30 or the default -1 shows
            // off.
            bool stat = Application.targetFrameRate > 30;
            uiHighFrameBtnImage.sprite = stat ? buttonSprites[0] : buttonSprites[1];
            uiHighFrameBtnText.text = stat ? CommMethod.GetStrLanguage(330046) : CommMethod.GetStrLanguage(330045);

            stat = GameRoot.instance.gamePlayer.intimacyInviteEnable;
            uiIntimacyInviteBtnImage.sprite = stat ? buttonSprites[0] : buttonSprites[1];
            uiIntimacyInviteBtnText.text = stat ? CommMethod.GetStrLanguage(330046) : CommMethod.GetStrLanguage(330045);          

            uiMusicVolumeSlider.value = Audio.AudioManager.instance.musicVolume;
            uiSoundEffectVolumeSlider.value = Audio.AudioManager.instance.soundEffectVolume;
        }
    }

    public void OnCopyClick()
    {
        GUIUtility.systemCopyBuffer = uiInviteCode.text;
    }

    public void OnGiftEnsureClick()
    {
    }

    public void OnHighFrameClick()
    {
        // IndexOf is 0 only while the on sprite is shown, so stat is the new state: currently on
        // gives false. A sprite outside the array yields -1 and turns the option on.
        bool stat = System.Array.IndexOf(buttonSprites, uiHighFrameBtnImage.sprite) != 0;
        Application.targetFrameRate = stat ? 100 : 30;
        // Saved in PlayerPrefs as 1 or 0.
        PlayerPrefs.SetInt("hfle_k", stat ? 1 : 0);
        uiHighFrameBtnImage.sprite = stat ? buttonSprites[0] : buttonSprites[1];
        uiHighFrameBtnText.text = stat ? CommMethod.GetStrLanguage(330046) : CommMethod.GetStrLanguage(330045);
    }

    public void OnIntimacyInviteClick()
    {
        bool stat = System.Array.IndexOf(buttonSprites, uiIntimacyInviteBtnImage.sprite) != 0;
        // The local flag changes before the request is sent; no reply is awaited.
        GameRoot.instance.gamePlayer.intimacyInviteEnable = stat;
        var msg = new ModifyIntimacyInviteRequest();
        msg.inviteFlag = GameRoot.instance.gamePlayer.intimacyInviteEnable;
        GameRoot.instance.SendData((int)msg.cmd, msg, false);
        uiIntimacyInviteBtnImage.sprite = stat ? buttonSprites[0] : buttonSprites[1];
        uiIntimacyInviteBtnText.text = stat ? CommMethod.GetStrLanguage(330046) : CommMethod.GetStrLanguage(330045);
    }

    public void OnExitLogin()
    {
        // Connected clients ask the server with Back2LoginRequest; offline clients switch straight
        // to GAME_LOGIN.
        if (GameRoot.instance.IsConnected())
        {
            var obj = new Back2LoginRequest();
            GameRoot.instance.SendData((int)obj.cmd, obj, false);
        }
        else {
            GameRoot.instance.SetGameState(GameState.GAME_LOGIN);
        }
    }

    public void OnMusicVolumeValueChanged(float value)
    {
        Audio.AudioManager.instance.musicVolume = value;
        PlayerPrefs.SetFloat("mv_k", value);
    }

    public void OnSoundEffectVolumeValueChanged(float value)
    {
        Audio.AudioManager.instance.soundEffectVolume = value;
        PlayerPrefs.SetFloat("sev_k", value);
    }
}
