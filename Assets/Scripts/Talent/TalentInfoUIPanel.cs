/*
 * Talent panel for one hero. It builds a list of levels, each with selectable options taken from
 * the war mode table, marks the saved choice per level, and sends changed choices to the server.
 * Init copies the talent list, then SetTalent lays out level headers and option items down
 * obj_Parent and records each level's items. Clicks update the selection, the level icon and the
 * pending list; OnSaveClick sends a request only after a change and otherwise just closes. The
 * response handler for 30044 is registered in Start, removed in OnDestroy, and on success stores
 * the list on the local hero and closes.
 */
using System.Collections.Generic;
using System.IO;
using Logic;
using UnityEngine;
using UnityEngine.UI;
using Common;
using Home;
using StringMail;
using Table;

public class TalentInfoUIPanel : MonoBehaviour
{
    public static readonly string prefabPath = "UI/Talent/TalentInfoUIPanel";
    public GameObject obj_Parent;
    public List<Image> selectImg;
    public Button btnSave;
    /// <summary>
    /// heightY is the offset of the item being placed; sumHight is the running total height of
    /// everything placed so far.
    /// </summary>
    int heightY = 0;
    int sumHight;

    /// <summary>
    /// 等级天赋数组
    /// </summary>
    private Dictionary<int, List<TalentInfoUIItem>> talentInfoDic;
    /// <summary>
    /// 发送到服务器的天赋
    /// </summary>
    private List<string> __talentList;
    private string __heroId;
    /// <summary>
    /// 天赋是否修改
    /// </summary>
    private bool __isChange;
    /// <summary>
    /// When true, clicks are ignored and the save button is hidden.
    /// </summary>
    private bool __isOtherPlayer;

    private void Start()
    {
        HomeSystem homeSystem = GameRoot.instance.currentGameState as HomeSystem;
        if (homeSystem != null)
        {
            homeSystem.netMsgMap.RegisterEvent(30044, OnModifyHeroTalentResponse);
        }
    }

    private void OnDestroy()
    {
        HomeSystem homeSystem = GameRoot.instance.currentGameState as HomeSystem;
        if (homeSystem != null)
        {
            homeSystem.netMsgMap.UnRegisterMessage(30044, OnModifyHeroTalentResponse);
        }

        talentInfoDic?.Clear();

        this.__isChange = false;
        this.__isOtherPlayer = false;
        this.__talentList = null;
    }

    private void Update()
    {
    }

    /// <summary>
    /// 创建天赋一级界面
    /// </summary>
    public static TalentInfoUIPanel Create()
    {
        return Instantiate(Resources.Load<TalentInfoUIPanel>(TalentInfoUIPanel.prefabPath),
            GameRoot.instance.uiRoot.GetChild(CommStaticVariable.PopUp_FourthHierarchy), false);
    }

    /// <summary>
    /// 天赋界面初始化
    /// </summary>
    /// <param name="heroId">英雄id</param>
    /// <param name="isOtherPlayer">是否为其他玩家</param>
    /// <param name="talentList">天赋id</param>
    public void Init(string heroId, bool isOtherPlayer, List<string> talentList)
    {
        this.__heroId = heroId;
        this.__isOtherPlayer = isOtherPlayer;

        // A copy is kept, so later clicks never change the caller's list. A null list becomes four
        // entries of "0", which selects the first option at each of four levels.
        this.__talentList = new List<string>();
        if (null != talentList)
            __talentList.AddRange(talentList);
        if (null == talentList)
        {
            Debug.LogError("talentList为空");
            this.__talentList = new List<string>();
            for (int i = 0; i < 4; i++)
            {
                __talentList.Add("0");
            }
        }

        this.SetTalent(__talentList);
        // The save button is hidden here only for another player's hero; for the player's own hero
        // it keeps whatever state the prefab gives it.
        if (__isOtherPlayer)
            btnSave.gameObject.SetActive(!isOtherPlayer);

        TalkingDataGA.OnEvent(
            "打开天赋"
            , null);
    }

    /// <summary>
    /// 设置天赋
    /// </summary>
    /// <param name="talentList"></param>
    private void SetTalent(List<string> talentList)
    {
        talentInfoDic = new Dictionary<int, List<TalentInfoUIItem>>();
        List<TalentInfoUIItem> talentInfoItemList = null;

        var roomMsgInfo = GameRoot.instance.gamePlayer.roomMsgInfo;
        var warModeId = roomMsgInfo.warModeId;
        // Without a war mode id, nothing is built and talentInfoDic stays empty.
        if (warModeId != null)
        {
            var warModeConfig = GameTableManager.instance.GetTable<WarModeTable>()
                .GetModelById(int.Parse(warModeId));
            int[][] talentLv = warModeConfig.talentLevelIndices;
            int useId = 0;

            int talentCount = talentList.Count;
            BuffTable.Config buff = null;
            //遍历等级
            for (int i = 0; i < talentLv.Length; i++)
            {
                talentInfoItemList = new List<TalentInfoUIItem>();
                var obj = Instantiate(Resources.Load(CommStaticVariable.UI_Talent + "TalentLvUIItem")) as GameObject;
                obj.transform.SetParent(obj_Parent.transform, false);
                TalentLvUIItem talentItem = obj.GetComponent<TalentLvUIItem>();
                talentItem.Init(i + 1);
                // Headers are laid out 80 units tall with a centred anchor, so each one sits 40
                // below the running total: the first at y = -40, with the next content starting at
                // 80.
                heightY = sumHight + 40;//因为是锚点为中心点所以高度x1/2
                (obj.transform as RectTransform).anchoredPosition =
                    new UnityEngine.Vector2(0, -heightY);
                sumHight += 80;

                //根据配置表对应个数生成天赋选项
                useId = 0;
                // A missing or non-numeric entry leaves useId at 0, which selects the first option
                // of that level.
                if (i < talentCount) int.TryParse(talentList[i], out useId);
                for (int j = 0; j < talentLv[i].Length; j++)
                {
                    obj = Instantiate(Resources.Load(CommStaticVariable.UI_Talent + "TalentInfoUIItem")) as GameObject;
                    obj.transform.SetParent(obj_Parent.transform, false);

                    TalentInfoUIItem talentInfoItem = obj.GetComponent<TalentInfoUIItem>();
                    talentInfoItem.Init(i, j, talentLv[i][j], OnTalentInfoClick);
                    int talentInfoHight = talentInfoItem.GetHight();
                    // Option items are indented to x = 60 and placed 50 below the running total,
                    // which then grows by the item's own height.
                    heightY = sumHight + 50;//因为是锚点为中心点所以高度x1/2
                    (obj.transform as RectTransform).anchoredPosition =
                        new UnityEngine.Vector2(60, -heightY);
                    sumHight += talentInfoHight;

                    talentInfoItem.SetSelect(useId == j);
                    //装进List
                    talentInfoItemList.Add(talentInfoItem);

                    // The chosen option's buff, looked up by the id stored in talentLv, supplies
                    // the icon for that level's summary image.
                    if (useId == j)
                    {
                        buff = GameTableManager.instance
                            .GetTable<BuffTable>().configs[talentLv[i][j]];
                        selectImg[i].sprite = Resources.Load<Sprite>(buff.icon);
                    }
                }

                talentInfoDic.Add(i, talentInfoItemList);
            }

            (obj_Parent.transform as RectTransform).sizeDelta = new UnityEngine.Vector2(630, sumHight + 20);
        }
    }

    /// <summary>
    /// 天赋信息面板中的天赋单击
    /// </summary>
    private void OnTalentInfoClick(int talentLv, int infoIndex, Sprite sprite)
    {
        if (__isOtherPlayer)
            return;
        this.__isChange = true;
        // The level's summary image is shown on the first click, since it may start hidden.
        if (!selectImg[talentLv].gameObject.activeSelf)
            selectImg[talentLv].gameObject.SetActive(true);
        if (talentInfoDic.ContainsKey(talentLv))
        {
            List<TalentInfoUIItem> talentInfoItemList = talentInfoDic[talentLv];
            for (int i = 0; i < talentInfoItemList.Count; i++)
            {
                talentInfoItemList[i].SetSelect(false);
            }

            talentInfoItemList[infoIndex].SetSelect(true);
        }

        //保存的天赋少于等级数时, 缺的等级按界面显示的第一个天赋补上
        while (this.__talentList.Count <= talentLv)
            this.__talentList.Add("0");
        // The pending list is padded with "0" up to the clicked level before that entry is set;
        // for example, ["1","0"] with option 2 clicked at level index 3 becomes ["1","0","0","2"].
        this.__talentList[talentLv] = infoIndex.ToString();
        selectImg[talentLv].sprite = sprite;
    }

    /// <summary>
    /// 向服务器发消息
    /// </summary>
    private void SendModifyHeroTalentRequest()
    {
        com.storm.message.player.ModifyHeroTalentRequest msg = new com.storm.message.player.ModifyHeroTalentRequest();
        msg.heroId = this.__heroId;
        msg.talentList.AddRange(__talentList);
        // The reply is handled by OnModifyHeroTalentResponse, which first clears the loading
        // indicator with DestroyLoading.
        GameRoot.instance.SendData((int)msg.cmd, msg,true);

        Dictionary<string, object> vs = new Dictionary<string, object>();
        vs.Add("userId", GameRoot.instance.gamePlayer.userId);
        vs.Add("playerId", GameRoot.instance.gamePlayer.playerId);
        vs.Add("roleName", GameRoot.instance.gamePlayer.roleName);
        vs.Add("heroId", this.__heroId);
        vs.Add("talentList", this.__talentList);
        TalkingDataGA.OnEvent("天赋选择", vs);
    }

    private void OnModifyHeroTalentResponse(MemoryStream memStream, int length)
    {
        GameRoot.instance.DestroyLoading(false);
        var msg = Message.ProtoMsgHeader.GetMsg<com.storm.message.player.ModifyHeroTalentResponse>(memStream, length);
        // On success the hero's talentList is set to the same list object this panel holds,
        // __isChange is cleared and the panel closes. On failure the panel stays open and a
        // message box shows the text for the state code.
        if (msg.state == com.storm.message.ErrorCode.OK)
        {
            //当前选择的天赋保存到本地
            if (GameRoot.instance.gamePlayer.heroManager.HeroMap.ContainsKey(__heroId))
            {
                var heroInfo = GameRoot.instance.gamePlayer.heroManager.HeroMap[__heroId];
                heroInfo.talentList = __talentList;
            }

            this.__isChange = false;
            OnClickClose();
        }
        else
        {
            MessageBox.Instance().ShowMsgBox(CommMethod.GetStrLanguage((int)msg.state));
        }
    }

    public void OnSaveClick()
    {
        if (__isChange)
            SendModifyHeroTalentRequest();
        else
        {
            this.OnClickClose();
        }
    }

    public void OnClickClose()
    {
        Destroy(this.gameObject);
    }
}
