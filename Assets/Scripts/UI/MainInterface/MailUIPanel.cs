using CommonUI;
using GameUtils;
using Home;
using Logic;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mail page: the list is on the left and the selected mail on the right; every change goes through
/// a server request and its response.
/// </summary>
public class MailUIPanel : MonoBehaviour
{

    private HomeSystem system;
    public GameObject obj_NoLeft;
    public GameObject obj_NoRight;
    public TextMeshProUGUI txt_RightTop;
    public TextMeshProUGUI txt_OverTime;
    public Text txt_Desc;
    public Image img_RightBtn;
    public TextMeshProUGUI txt_RightBtn;
    public Transform tran_LeftParent;
    public Transform tran_RightParent;

    List<com.storm.message.mail.MailMsgInfo> __mailMsgInfos;
    Dictionary<string, MailUIItem> __mailItemDic;
    com.storm.message.mail.MailMsgInfo __mailMsgInfoNow;
    GameObject __objPick;

    // Use this for initialization
    public bool isSetUI = true;
    void Start () {
        system = GameRoot.instance.currentGameState as HomeSystem;
        // Hides the main page's bars on first open; onBackClick restores them and sets isSetUI
        // back to true.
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
        // Fresh on every open; the server's reply replaces the list before any items are built.
        __mailMsgInfos = new List<com.storm.message.mail.MailMsgInfo>();
        __mailItemDic = new Dictionary<string, MailUIItem>();
        AddNetEvent();
        MailListRequest();
    }

    private void AddNetEvent()
    {
        system.netMsgMap.RegisterEvent((int)com.storm.message.mail.MessageType.SC_MAIL_LIST, OnMailListResponse);
        system.netMsgMap.RegisterEvent((int)com.storm.message.mail.MessageType.SC_READ_MAIL, OnReadMailResponse);
        system.netMsgMap.RegisterEvent((int)com.storm.message.mail.MessageType.SC_EXTRACT_MAIL, OnExtractMailResponse);
        system.netMsgMap.RegisterEvent((int)com.storm.message.mail.MessageType.SC_REMOVE_MAIL, OnRemoveMailResponse);
    }

    private void RemoveNetEvent()
    {
        system.netMsgMap.UnRegisterMessage((int)com.storm.message.mail.MessageType.SC_MAIL_LIST, OnMailListResponse);
        system.netMsgMap.UnRegisterMessage((int)com.storm.message.mail.MessageType.SC_READ_MAIL, OnReadMailResponse);
        system.netMsgMap.UnRegisterMessage((int)com.storm.message.mail.MessageType.SC_EXTRACT_MAIL, OnExtractMailResponse);
        system.netMsgMap.UnRegisterMessage((int)com.storm.message.mail.MessageType.SC_REMOVE_MAIL, OnRemoveMailResponse);
    }

    private void OnMailListResponse(System.IO.MemoryStream memStream, int length)
    {
        GameRoot.instance.DestroyLoading(false);
        com.storm.message.mail.MailListResponse response = Message.ProtoMsgHeader.GetMsg<com.storm.message.mail.MailListResponse>(memStream, length);
        // Takes the reply's list as is; Init then builds one item per mail.
        __mailMsgInfos = response.mailInfos;
        Init();
    }

    public void MailListRequest()
    {
        com.storm.message.mail.MailListRequest message = new com.storm.message.mail.MailListRequest();
        GameRoot.instance.SendData((int)message.cmd, message, true);
    }

    void OnReadMailResponse(System.IO.MemoryStream memStream, int length)
    {
        GameRoot.instance.DestroyLoading(false);
        com.storm.message.mail.ReadMailResponse response = Message.ProtoMsgHeader.GetMsg<com.storm.message.mail.ReadMailResponse>(memStream, length);
        if (response.state == com.storm.message.ErrorCode.OK)
        {
            // Marks the mail currently shown, which is the one ShowMailInfo asked to mark read.
            MailUIItem mailUIItem = __mailItemDic[__mailMsgInfoNow.id];
            mailUIItem.mailInfo.isRead = true;
            mailUIItem.SetRead();

            // The red dot counts unread mails and drops once for each mail that turns read.
            RedDotModel.Single.Mail_RedDot--;
            system.mainPannel.playerHeadUI.SetMailNum();
        }
        else
        {
            MessageBox.Instance().ShowMsgBox(CommMethod.GetStrLanguage((int)response.state));
        }
    }

    public void ReadMailRequest(string mailId)
    {
        com.storm.message.mail.ReadMailRequest message = new com.storm.message.mail.ReadMailRequest();
        message.mailId = mailId;
        GameRoot.instance.SendData((int)message.cmd, message, true);
    }

    void OnExtractMailResponse(System.IO.MemoryStream memStream, int length)
    {
        GameRoot.instance.DestroyLoading(false);
        com.storm.message.mail.ExtractMailResponse response = Message.ProtoMsgHeader.GetMsg<com.storm.message.mail.ExtractMailResponse>(memStream, length);
        if (response.state == com.storm.message.ErrorCode.OK)
        {
            for (int i = 0; i < response.mailIds.Count; i++)
            {
                MailUIItem mailUIItem = __mailItemDic[response.mailIds[i]];
                mailUIItem.mailInfo.isExtract = true;
                // Claiming also reads the mail, so the unread counter drops only for mails that
                // were not read yet.
                if (!mailUIItem.mailInfo.isRead)
                {
                    mailUIItem.mailInfo.isRead = true;
                    mailUIItem.SetRead();
                    RedDotModel.Single.Mail_RedDot--;
                    system.mainPannel.playerHeadUI.SetMailNum();
                }
            }
            // Restyles only the attachments on the right; other claimed mails show their new state
            // from isExtract when selected.
            SetExtract();
            __mailMsgInfoNow.isExtract = true;

            // The reward popup is shown at the next player update; the handler removes itself so
            // it runs once per claim.
            LogicSystem.Single.UpdateGamePlayer_Event += Single_UpdateGamePlayer_Event;
        }
        else
        {
            MessageBox.Instance().ShowMsgBox(CommMethod.GetStrLanguage((int)response.state));
        }
    }

    private void Single_UpdateGamePlayer_Event()
    {

        LogicSystem.Single.UpdateGamePlayer_Event -= Single_UpdateGamePlayer_Event;

        // Gold and diamond displays refresh once the reward popup completes.
        StartCoroutine(CommonRewardPanel.Create().Init(isMoveUp: false, action: OnComplete).StartShow());
    }

    void OnComplete()
    {
        system.mainPannel.UpdateGold();
        system.mainPannel.UpdateDiamond();
    }

    public void ExtractMailRequest(List<string> mailIds)
    {
        com.storm.message.mail.ExtractMailRequest message = new com.storm.message.mail.ExtractMailRequest();
        message.mailIds.AddRange(mailIds);
        GameRoot.instance.SendData((int)message.cmd, message, true);
    }

    void OnRemoveMailResponse(System.IO.MemoryStream memStream, int length)
    {
        GameRoot.instance.DestroyLoading(false);
        com.storm.message.mail.RemoveMailResponse response = Message.ProtoMsgHeader.GetMsg<com.storm.message.mail.RemoveMailResponse>(memStream, length);

        // Destroyed immediately so the child list is already compact when GetChild(0) picks the
        // next mail.
        for (int i = response.mailIds.Count - 1; i >= 0; i--)
        {
            MailUIItem mailUIItem = __mailItemDic[response.mailIds[i]];
            DestroyImmediate(mailUIItem.gameObject);
            __mailItemDic.Remove(response.mailIds[i]);
        }

        // With mails left, the first remaining one is selected; otherwise the empty state is shown
        // and the attachments are cleared.
        if (__mailItemDic.Count > 0)
        {
            MailUIItem mailUI = tran_LeftParent.GetChild(0).GetComponent<MailUIItem>();
            mailUI.OnClick();
        }
        else
        {
            obj_NoLeft.SetActive(true);
            obj_NoRight.SetActive(true);
            txt_RightTop.text = null;
            txt_OverTime.text = null;
            txt_Desc.text = null;
            HomeCommMethod.DestroyInObj(tran_RightParent.gameObject);
            img_RightBtn.gameObject.SetActive(false);
        }
    }

    public void RemoveMailRequest(List<string> mailIds)
    {
        com.storm.message.mail.RemoveMailRequest message = new com.storm.message.mail.RemoveMailRequest();
        message.mailIds.AddRange(mailIds);
        GameRoot.instance.SendData((int)message.cmd, message, true);
    }

    void OnDestroy()
    {
        RemoveNetEvent();
        LogicSystem.Single.UpdateGamePlayer_Event -= Single_UpdateGamePlayer_Event;
        StopCoroutine(CreateMailItems());
    }

    private void Init()
    {
        if (__mailMsgInfos.Count > 0)
        {
            obj_NoLeft.SetActive(false);
            obj_NoRight.SetActive(false);

            StartCoroutine(CreateMailItems());
        }
        else
        {
            obj_NoLeft.SetActive(true);
            obj_NoRight.SetActive(true);
            txt_RightTop.text = null;
            txt_OverTime.text = null;
            txt_Desc.text = null;
            img_RightBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Builds one item per frame to spread the instantiation cost; the first item is selected as
    /// soon as it exists.
    /// </summary>
    IEnumerator CreateMailItems()
    {
        int count = __mailMsgInfos.Count;
        for (int i = 0; i < count; i++)
        {
            GameObject go = Instantiate(Resources.Load("UI/Mail/MailUIItem")) as GameObject;
            go.transform.SetParent(tran_LeftParent, false);
            MailUIItem mailUIItem = go.GetComponent<MailUIItem>();
            mailUIItem.Init(__mailMsgInfos[i], ShowMailInfo);
            // Mail ids must be unique, because Dictionary.Add throws on a duplicate.
            __mailItemDic.Add(__mailMsgInfos[i].id, mailUIItem);
            if (i == 0)
                mailUIItem.OnClick();
            yield return null;
        }
    }

    void ShowMailInfo(com.storm.message.mail.MailMsgInfo mailInfo, GameObject pick)
    {
        // Selecting the mail already shown does nothing, so no repeated read request is sent.
        if (__mailMsgInfoNow != null && __mailMsgInfoNow.id == mailInfo.id)
            return;
        __mailMsgInfoNow = mailInfo;
        if (__objPick)
        {
            __objPick.SetActive(false);
        }
        __objPick = pick;
        __objPick.SetActive(true);

        switch (mailInfo.type)
        {
            case com.storm.message.mail.MailMsgType.Comm:
                txt_RightTop.text = CommMethod.GetStrLanguage(130701);
                break;
            case com.storm.message.mail.MailMsgType.Reward:
                txt_RightTop.text = CommMethod.GetStrLanguage(130702);
                break;
        }

        // Remaining time is the deadline minus the server-adjusted now; e.g. a deadline 3600 s
        // after the adjusted now shows 3600 s.
        DateTime t1 = GameTools.GetServerTime(mailInfo.deadline);
        TimeSpan tim = GameRoot.instance.constantDefine.clientSubServerTimeSpan;
        TimeSpan ts = t1 - (DateTime.Now + tim);
        double s = ts.TotalSeconds;
        txt_OverTime.text = CommMethod.GetStrLanguage(130711) + HomeCommMethod.TimeChangeFront((int)s);
        if (mailInfo.type == com.storm.message.mail.MailMsgType.Comm)
        {
            txt_Desc.text = mailInfo.content;
        }
        else
        {
            txt_Desc.text = mailInfo.content + "\n\n                                                                    —" +
            mailInfo.senderName;
        }
        HomeCommMethod.DestroyInObj(tran_RightParent.gameObject);
        if (mailInfo.attachs == null || mailInfo.attachs.Count == 0)
        {
            img_RightBtn.sprite = Resources.Load<Sprite>("Art/Bg/btn_Read");
            txt_RightBtn.text = CommMethod.GetStrLanguage(139023);//已读
        }
        else
        {
            for (int i = 0, count = mailInfo.attachs.Count; i < count; i++)
            {
                // Attachment strings are '#'-separated with the kind first; unknown kinds get no
                // item.
                string[] strs = mailInfo.attachs[i].Split('#');
                GameObject go;
                switch (strs[0])
                {
                    case "hero":
                    case "skillItem":
                        go = Instantiate(Resources.Load(CommStaticVariable.UI_Mall + "MallHeroAndSkillUIItem")) as GameObject;
                        go.transform.SetParent(tran_RightParent.transform, false);
                        MallHeroAndSkillUIItem mallHeroAndSkillUIItem = go.GetComponent<MallHeroAndSkillUIItem>();
                        mallHeroAndSkillUIItem.InitMail(mailInfo.attachs[i], mailInfo.isExtract);
                        break;
                    case "currency":
                    case "item":
                        go = Instantiate(Resources.Load(CommStaticVariable.UI_Mall + "MallCurrencyUIItem")) as GameObject;
                        go.transform.SetParent(tran_RightParent.transform, false);
                        MallCurrencyUIItem mallCurrencyUIItem = go.GetComponent<MallCurrencyUIItem>();
                        mallCurrencyUIItem.InitMail(mailInfo.attachs[i], mailInfo.isExtract);
                        break;
                }
            }
            // The right button claims until the mail is extracted and then marks it read;
            // OnClickRightBtn acts on the same flags.
            if (mailInfo.isExtract)
            {
                img_RightBtn.sprite = Resources.Load<Sprite>("Art/Bg/btn_Read");
                txt_RightBtn.text = CommMethod.GetStrLanguage(139023);//已读
            }
            else
            {
                img_RightBtn.sprite = Resources.Load<Sprite>("Art/Bg/btn_Bule");
                txt_RightBtn.text = CommMethod.GetStrLanguage(170006);//领取
            }
        }

        if (!mailInfo.isRead)//积累了很多都没有看，玩家打开查看时，如果未读，则发送已读消息即可
        {
            ReadMailRequest(mailInfo.id);
        }
    }

    private void SetExtract()
    {
        img_RightBtn.sprite = Resources.Load<Sprite>("Art/Bg/btn_Read");
        txt_RightBtn.text = CommMethod.GetStrLanguage(139023);//已读
        // Each child is one of the two attachment item kinds; anything else is left as is.
        for (int i = 0, count = tran_RightParent.transform.childCount; i < count; i++)
        {
            MallHeroAndSkillUIItem one = tran_RightParent.transform.GetChild(i).GetComponent<MallHeroAndSkillUIItem>();
            MallCurrencyUIItem two = tran_RightParent.transform.GetChild(i).GetComponent<MallCurrencyUIItem>();
            if (one)
            {
                one.txt_CurrencyNum.text = CommMethod.GetStrLanguage(139040);//已领取
                one.obj_No.SetActive(true);
            }
            else if (two)
            {
                two.txt_CurrencyNum.text = CommMethod.GetStrLanguage(139040);//已领取
                two.obj_No.SetActive(true);
            }
        }
    }

    public void OnClickRightBtn()
    {
        List<string> reads = new List<string>();
        reads.Add(__mailMsgInfoNow.id);
        // The right button deletes when nothing is left to claim, and claims otherwise.
        if (__mailMsgInfoNow.isExtract || __mailMsgInfoNow.attachs.Count == 0)//如果已经领过奖或者本来就没奖，则删除
        {
            RemoveMailRequest(reads);
        }
        else
        {
            ExtractMailRequest(reads);
        }
    }

    /// <summary>
    /// Collects every mail with unclaimed attachments into one request; when there are none, a
    /// notice is shown instead.
    /// </summary>
    public void OnClickAllReceive()
    {
        List<string> reads = new List<string>();
        foreach (var item in __mailItemDic)
        {
            if (!item.Value.mailInfo.isExtract && item.Value.mailInfo.attachs.Count > 0)
            {
                reads.Add(item.Value.mailInfo.id);
            }
        }
        if (reads.Count > 0)
            ExtractMailRequest(reads);
        else
        {
            MessageBox.Instance().ShowMsgBox(CommMethod.GetStrLanguage(130712));
        }
    }

    public void OnClickAllRemove()
    {
        List<string> reads = new List<string>();
        foreach (var item in __mailItemDic)
        {

            // Only read mails with nothing left to claim are removed; unread or unclaimed mails
            // stay.
            if (item.Value.mailInfo.isRead)
            {
                if (item.Value.mailInfo.attachs.Count == 0)//没领取可领取内容并且已读
                {
                    reads.Add(item.Value.mailInfo.id);
                }
                else
                {
                    if (item.Value.mailInfo.isExtract)//领取过并且已读
                    {
                        reads.Add(item.Value.mailInfo.id);
                    }
                }
            }
        }
        if (reads.Count > 0)
            RemoveMailRequest(reads);
        else
        {
            MessageBox.Instance().ShowMsgBox(CommMethod.GetStrLanguage(130713));
        }
    }

    public void onBackClick()
    {
        // Destroy takes effect at the end of the frame, so the restore below still runs.
        Destroy(gameObject);
        if (!isSetUI)
        {
            system.mainPannel.OnOpenMainUI();
            system.mainPannel.playerHeadUI.panelGold.SetActive(true);
            system.mainPannel.playerHeadUI.panelGem.SetActive(true);
            isSetUI = true;
            // Asks the red dot model to refresh after leaving the page.
            RedDotModel.Single.IsRefRedDot = true;
        }
    }
}
