/*
 * Fills a leaderboard widget in one of two modes, the player cup ranking or the union ranking,
 * chosen by Init's isCup flag. Init fills a header row for the local player or their union from
 * RankListInfo. It then starts a coroutine that adds one row prefab per frame under obj_Content
 * from the matching list. OnChange and CliseFriendUi close the friend UI on the current
 * HomeSystem's main panel.
 */
using com.storm.message.player;
using System.Collections;
using System.Collections.Generic;
using Table;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Home;
using Logic;

public class CupTopUIWidget : MonoBehaviour
{

    /// <summary>
    /// 内容层
    /// </summary>
    public GameObject obj_Content;

    /// <summary>
    /// 排名
    /// </summary>
    public TextMeshProUGUI txt_Top;

    /// <summary>
    /// 头像
    /// </summary>
    public Image img_Head;

    /// <summary>
    /// 名字
    /// </summary>
    public Text txt_Name;

    /// <summary>
    /// 奖杯数
    /// </summary>
    public TextMeshProUGUI txt_Cup;

    /// <summary>
    /// 没有奖杯排行榜
    /// </summary>
    public GameObject obj_NoHave;
    /// <summary>
    /// 滚动面板
    /// </summary>
    public ScrollRect sro_Friend;

    /// <summary>
    /// 奖杯排行层
    /// </summary>
    public GameObject obj_Cup;

    /// <summary>
    /// 队伍排行层
    /// </summary>
    public GameObject obj_Team;
    /// <summary>
    /// 没有队伍
    /// </summary>
    public GameObject obj_NoTeam;

    /// <summary>
    /// 排名
    /// </summary>
    public TextMeshProUGUI txt_Index;

    /// <summary>
    /// 图标
    /// </summary>
    public Image img_Icon;

    /// <summary>
    /// 队伍名字
    /// </summary>
    public Text txt_TeamName;

    /// <summary>
    /// 在线人数
    /// </summary>
    public TextMeshProUGUI txt_OnLine;

    /// <summary>
    /// 队员数量
    /// </summary>
    public TextMeshProUGUI txt_Num;

    /// <summary>
    /// 奖杯数
    /// </summary>
    public TextMeshProUGUI txt_CupNum;

    /// <summary>
    /// 奖杯信息列表
    /// </summary>
    List<PlayerRankMsgInfo> rankInfoList;

    /// <summary>
    /// 战队信息列表
    /// </summary>
    List<UnionRankMsgInfo> unionInfoList;



    void Start()
    {

    }

    void Update()
    {

    }


    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="rankListInfo"></param>
    public void Init(RankListInfo rankListInfo, bool isCup)
    {
        // Init can run again on the same widget; DestroyInObj is given obj_Content before any new
        // rows are instantiated under it.
        HomeCommMethod.DestroyInObj(obj_Content);
        if (isCup)
        {
            obj_Cup.SetActive(true);
            obj_Team.SetActive(false);
            obj_NoTeam.SetActive(false);
            // A rank of 0 is shown as "-" instead of a number.
            if (rankListInfo.rank == 0)
            {
                txt_Top.text = "-";
            }
            else
            {
                txt_Top.text = rankListInfo.rank.ToString();
            }
            string headId = GameRoot.instance.gamePlayer.HeadImg;
            // HeadImg must be a numeric string, since int.Parse throws otherwise, and that id must
            // exist in HeadDataTable for headconfig to be usable.
            HeadDataTable.Config headconfig = GameTableManager.instance.GetTable<HeadDataTable>().GetModelById(int.Parse(headId));

            img_Head.sprite = Resources.Load<Sprite>(headconfig.resourceAdress);
            txt_Name.text = GameRoot.instance.gamePlayer.roleName;
            txt_Cup.text = GameRoot.instance.gamePlayer.curCup.ToString();
            rankInfoList = new List<PlayerRankMsgInfo>();
            rankInfoList = rankListInfo.rankInfoList;
            // A null list shows the no-data object straight away. An empty list reaches the
            // coroutine, which shows it as well.
            if (rankInfoList == null)
            {
                obj_NoHave.SetActive(true);
            }
            else
            {
                obj_NoHave.SetActive(false);
                // Stops any coroutine from an earlier Init so it stops adding rows before the new
                // fill starts.
                StopAllCoroutines();
                StartCoroutine(ShowCupRankItems());
            }
        }
        else
        {
            obj_Cup.SetActive(false);
            var myUnionInfo = rankListInfo.myUnionInfo;
            if (myUnionInfo != null)
            {
                obj_Team.SetActive(true);
                obj_NoTeam.SetActive(false);
                if (rankListInfo.rank == 0)
                {
                    txt_Index.text = "-";
                }
                else
                {
                    txt_Index.text = rankListInfo.rank.ToString();
                }
                Dictionary<string, string> TeamicionDic = GameRoot.instance.TeamIconDic;
                // The union icon is replaced only when headId has an entry in TeamIconDic;
                // otherwise img_Icon keeps its current sprite.
                if (TeamicionDic.ContainsKey(myUnionInfo.headId))
                {
                    img_Icon.sprite = Resources.Load<Sprite>(TeamicionDic[myUnionInfo.headId]);
                }
                txt_TeamName.text = myUnionInfo.name;
                // Picks between two description strings depending on whether more than one member
                // is online; the count is printed before the text.
                if (myUnionInfo.onlineNum > 1)
                {
                    txt_OnLine.text = myUnionInfo.onlineNum + CommMethod.GetStrLanguage((int)com.storm.message.player.Rank_Desc.Union_ONLINE_DES);
                }
                else
                {
                    txt_OnLine.text = myUnionInfo.onlineNum + CommMethod.GetStrLanguage((int)com.storm.message.player.Rank_Desc.UNION_ONLINE_DES);
                }
                // Shows members against the cap; for example, 12 members with unionMaxNum 30 gives
                // "12/30".
                txt_Num.text = $"{myUnionInfo.memberNum}/{GameRoot.instance.gamePlayer.unionMaxNum}";
                txt_CupNum.text = myUnionInfo.totalCup.ToString();
            }
            else
            {
                obj_Team.SetActive(false);
                obj_NoTeam.SetActive(true);
            }
            unionInfoList = rankListInfo.unionInfoList;
            if (unionInfoList == null)
            {
                obj_NoHave.SetActive(true);
            }
            else
            {
                obj_NoHave.SetActive(false);
                StopAllCoroutines();
                StartCoroutine(ShowUnionRankItems());
            }
        }
    }

    /// <summary>
    /// The count is read once. Each row receives its list index i along with its data.
    /// </summary>
    IEnumerator ShowCupRankItems()
    {
        int count = rankInfoList.Count;

        if (count > 0)
        {
            obj_NoHave.SetActive(false);
        }
        else
        {
            obj_NoHave.SetActive(true);
        }
        for (int i = 0; i < count; i++)
        {
            GameObject go = Instantiate<GameObject>(Resources.Load<GameObject>("UI/Top/CupUIItem"));
            go.transform.SetParent(obj_Content.transform, false);
            CupUIItem cupUIItem = go.GetComponent<CupUIItem>();
            cupUIItem.Init(rankInfoList[i], i);
            yield return null;
        }
    }

    IEnumerator ShowUnionRankItems()
    {
        int count = unionInfoList.Count;
        if (count > 0)
        {
            obj_NoHave.SetActive(false);
        }
        else
        {
            obj_NoHave.SetActive(true);
        }
        for (int i = 0; i < count; i++)
        {
            GameObject go = Instantiate(Resources.Load("UI/Team/TeamUIItem")) as GameObject;
            go.transform.SetParent(obj_Content.transform, false);
            TeamUIItem teamUIItem = go.GetComponent<TeamUIItem>();
            var item = unionInfoList[i];
            // The rank entry's fields are copied into a UnionMsgInfo because TeamUIItem.Init takes
            // that type.
            com.storm.message.friend.UnionMsgInfo unionInfos = new com.storm.message.friend.UnionMsgInfo
            {
                unionId = item.unionId,
                name = item.name,
                leaderId=item.leaderId,
                desc = item.desc,
                headId = item.headId,
                totalCup = item.totalCup,
                memberNum=item.memberNum,
                onlineNum=item.onlineNum
            };
            teamUIItem.Init(unionInfos, i,true);
            
            yield return null;
        }
    }

    void OnDestroy()
    {
        StopCoroutine(ShowCupRankItems());
        StopCoroutine(ShowUnionRankItems());
    }

    public void OnChange()
    {
        // ScrollRect's verticalNormalizedPosition is 0 at the bottom and 1 at the top. Any value
        // beyond ±0.3, including elastic overscroll, closes the friend UI; for example, 0.5 closes
        // it and 0.2 does not.
        if (Mathf.Abs(sro_Friend.verticalNormalizedPosition) > 0.3)
        {
            var system  = GameRoot.instance.currentGameState as HomeSystem;
            system.mainPannel.CloseFriendUi();
        }
    }

    public void CliseFriendUi()
    {
        // Closes the friend UI unconditionally, without the scroll-position check that OnChange
        // applies.
        var system = GameRoot.instance.currentGameState as HomeSystem;
        system.mainPannel.CloseFriendUi();
    }
}
