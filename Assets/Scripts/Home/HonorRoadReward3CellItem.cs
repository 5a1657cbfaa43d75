/*
 * Renders one reward cell on the honor road and lets the player claim it. Awake finds the child
 * widgets by path, Start hooks the claim button and the server response with message id 30085, and
 * OnDestroy removes both. Init must be called with the rank config, the current cup count and the
 * server record before the cell is used. It picks the background and the received mark from the
 * record's state, and shows an icon, an amount, a name or a spine model depending on the reward
 * kind. A claim sends a request, and a successful response marks the cell received and removes its
 * id from the red-dot list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Table;
using Logic;
using com.storm.message.player;
using System.IO;
using DG.Tweening;
using UnityEngine.EventSystems;
using Message;
namespace Home
{
    public class HonorRoadReward3CellItem : MonoBehaviour
    {
        Image __imgBg;
        Image __imgIcon;
        TextMeshProUGUI __txtMeshName;
        TextMeshProUGUI __txtMeshCount;
        TextMeshProUGUI __txtMeshNextTarget;
        Image __imgResIcon;
        Image __ImgReceived;
        GameObject __objRolePos;
        Button __btnReceive;
        //上部背景图片
        private string __receiveBgPath = "Art/HonorRoad/Purple big";//已领取背景（紫色背景）
        private string __notReceiveBgPath = "Art/HonorRoad/yellow big";//未领取背景（稀有（黄色）背景）

        /// <summary>
        /// Resource path that Create loads and instantiates.
        /// </summary>
        public static readonly string prefabPath = "UI/HomeUI/HonorRoadReward3CellItem";
        public static readonly int layer = 1;
        public static readonly string selfEunm = "HonorRoadReward3CellItem";

        /// <summary>
        /// Compared with the config's cupCount to decide whether a claim is allowed.
        /// </summary>
        int __curCupNum;
        RankTable.Config __config;
        MyWayMsgInfo __myWayMsgInfo;

        /// <summary>
        /// Set when this cell sends a claim. Every cell registers for the same response, so this
        /// flag lets only the cell that asked handle the reply.
        /// </summary>
        bool __isReceiveRequest = false;
        /// <summary>
        /// True between drag begin and drag end on the background, so a scroll gesture is not taken
        /// as a claim click.
        /// </summary>
        bool __isDrag = false;

        #region Monobehaviour
        void Awake()
        {
            // Widgets are found in Awake, which runs during Instantiate, so Init can be called
            // right after Create and before Start.
            __InitCompont();
        }

        // Use this for initialization
        void Start()
        {
            // Listeners are added in Start and removed in OnDestroy.
            __AddEventLister();
        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnDestroy()
        {
            __RemoveAllEventLister();
            __Dispose();
        }
        #endregion

        #region Method
        public static HonorRoadReward3CellItem Create()
        {
            // Instantiates the cell under the first popup layer of the UI root and keeps the
            // prefab's local layout.
            return Instantiate(Resources.Load<HonorRoadReward3CellItem>(prefabPath), GameRoot.instance.uiRoot.GetChild(CommStaticVariable.PopUp_FirstHierarchy), false);
        }
        #endregion

        #region custom method
        void __InitCompont()
        {
            // Every path is relative to this cell; if a child is missing, this line throws.
            __imgBg = transform.Find("Btn_Receive/Img_Bg").GetComponent<Image>();
            __imgIcon = transform.Find("Btn_Receive/Img_Bg/Img_Icon").GetComponent<Image>();
            __txtMeshName = transform.Find("Btn_Receive/TxtMesh_Name").GetComponent<TextMeshProUGUI>();
            __txtMeshCount = transform.Find("Btn_Receive/TxtMesh_Count").GetComponent<TextMeshProUGUI>();
            __txtMeshNextTarget = transform.Find("TxtMesh_NextTarget").GetComponent<TextMeshProUGUI>();
            __imgResIcon = transform.Find("Btn_Receive/Img_ResIcon").GetComponent<Image>();
            __ImgReceived = transform.Find("Btn_Receive/Img_Recevied").GetComponent<Image>();
            __objRolePos = transform.Find("Btn_Receive/Obj_RolePos").gameObject;
            __btnReceive = transform.Find("Btn_Receive").GetComponent<Button>();
        }

        void __AddEventLister()
        {
            __btnReceive.onClick.AddListener(BtnReceiveClick);
            // Assumes the current game state is a HomeSystem; the removal method repeats the same
            // cast.
            HomeSystem gameSystem = GameRoot.instance.currentGameState as HomeSystem;
            // Every live cell handles message id 30085; see __isReceiveRequest.
            gameSystem.netMsgMap.RegisterEvent(30085, OnReceiveMyWayResponse);
        }

        void __RemoveAllEventLister()
        {
            __btnReceive.onClick.RemoveListener(BtnReceiveClick);
            HomeSystem gameSystem = GameRoot.instance.currentGameState as HomeSystem;
            gameSystem.netMsgMap.UnRegisterMessage(30085, OnReceiveMyWayResponse);
        }

        void __Dispose()
        {

        }

        void BtnReceiveClick()
        {
            if (__isDrag)//如果是在滑动
                return;

            // A claim needs at least cupCount cups. For example, 120 cups against a cupCount of
            // 150 only logs a message, while 150 or more goes on to the state check.
            if (__curCupNum < __config.cupCount)
            {
                Debug.Log("杯数不足");
            }
            else if (__myWayMsgInfo.state == (int)RECEIVE_STATE.HAS_RECEIVED)
            {
                Debug.Log("无法重复领取");
            }
            else
                OnReceiveMyWayRequest();
        }
        public void OnBeginDragBg(BaseEventData baseEventData)
        {
            __isDrag = true;
        }
        public void OnEndDragBg(BaseEventData baseEventData)
        {
            __isDrag = false;
        }
        void OnReceiveMyWayRequest()
        {
            // Set before sending, so only this cell handles the reply.
            __isReceiveRequest = true;
            ReceiveMyWayRequest request = new ReceiveMyWayRequest();
            // The id from the server record identifies which reward is being claimed.
            request.dataId = __myWayMsgInfo.id;
            GameRoot.instance.SendData((int)request.cmd, request, true);
        }


        private void OnReceiveMyWayResponse(MemoryStream memStream, int length)
        {
            // Ignores replies to claims this cell did not send.
            if (!__isReceiveRequest)
                return;
            __isReceiveRequest = false;
            // DestroyLoading runs before the reply is parsed, so it runs whether or not the claim
            // succeeds.
            GameRoot.instance.DestroyLoading(false);
            var response = ProtoMsgHeader.GetMsg<ReceiveMyWayResponse>(memStream, length);

            //提示框

            if (response.state == com.storm.message.ErrorCode.NONE)
            {
                Debug.Log("领取奖励");
                // Updates the local record too, so BtnReceiveClick refuses a second claim.
                __myWayMsgInfo.state = (int)RECEIVE_STATE.HAS_RECEIVED;
                __imgBg.sprite = Resources.Load<Sprite>(__receiveBgPath);
                // Shows the received mark and background, matching what Init draws for
                // HAS_RECEIVED.
                __ImgReceived.gameObject.SetActive(true);

                //红点击移除
                RedDotModel.Single.rankIdList.Remove(__config.id.ToString());
                HomeSystem gameSystem = GameRoot.instance.currentGameState as HomeSystem;
            }
            else
            {
                // Shows the language string for the error code the server returned.
                MessageBox.Instance().ShowMsgBox(CommMethod.GetStrLanguage((int)response.state));
            }
        }


        /// <summary>
        /// Caches the config, cup count and record for later claim checks, then redraws every
        /// widget from them.
        /// </summary>
        public void Init(RankTable.Config config, int curCupNum, MyWayMsgInfo myWayMsgInfo)
        {
            __config = config;
            __curCupNum = curCupNum;
            __myWayMsgInfo = myWayMsgInfo;

            // A state outside the three cases leaves the background and the received mark
            // unchanged.
            switch (myWayMsgInfo.state)
            {
                case (int)RECEIVE_STATE.NOT_RECEIVE://未领取
                    {
                        __imgBg.sprite = Resources.Load<Sprite>(__receiveBgPath);
                        __ImgReceived.gameObject.SetActive(false);
                        break;
                    }
                case (int)RECEIVE_STATE.RECEIVE://可领取
                    {
                        __imgBg.sprite = Resources.Load<Sprite>(__notReceiveBgPath);
                        __ImgReceived.gameObject.SetActive(false);

                        break;
                    }
                case (int)RECEIVE_STATE.HAS_RECEIVED://已领取
                    __imgBg.sprite = Resources.Load<Sprite>(__receiveBgPath);
                    __ImgReceived.gameObject.SetActive(true);
                    break;
            }

            // smallDanReward is split on '#': field 0 selects the reward kind below, field 1 is
            // parsed as an id for heroes and skins, and field 2 is the amount shown for currency,
            // so "currency#1#500" shows 500. A rewardIcon of "-1" means the icon sprite is taken
            // from the reward string instead of being loaded from a path.
            string[] rewardValues = config.smallDanReward.Split('#');

            //奖励图片
            if (__config.rewardIcon == "-1")
                __imgIcon.sprite = CommMethod.GetRewardSprite(config.smallDanReward);
            else
                __imgIcon.sprite = Resources.Load<Sprite>(config.rewardIcon);

            // Everything is hidden first, and each reward kind then turns on only the widgets it
            // uses; a kind not listed leaves all of them hidden.
            __imgResIcon.gameObject.SetActive(false);
            __txtMeshCount.gameObject.SetActive(false);
            __imgResIcon.gameObject.SetActive(false);
            __txtMeshCount.gameObject.SetActive(false);
            __imgIcon.gameObject.SetActive(false);
            __txtMeshName.gameObject.SetActive(false);

            __objRolePos.gameObject.SetActive(false);

            //图标
            switch (rewardValues[0])//货币类型
            {
                case "currency"://货币
                    __imgIcon.gameObject.SetActive(true);
                    __imgResIcon.gameObject.SetActive(true);
                    __txtMeshCount.gameObject.SetActive(true);

                    __imgResIcon.sprite = CommMethod.GetRewardSprite(config.smallDanReward);
                    // Field 2 is shown as the amount.
                    __txtMeshCount.text = rewardValues[2].ToString();
                    break;
                case "skillItem"://技能书   
                    __imgIcon.gameObject.SetActive(true);
                    __txtMeshName.gameObject.SetActive(true);
                    __txtMeshName.text = CommMethod.GetRewardName(config.smallDanReward);

                    break;
                case "item":
                    __imgIcon.gameObject.SetActive(true);
                    __txtMeshName.gameObject.SetActive(true);
                    __txtMeshName.text = CommMethod.GetRewardName(config.smallDanReward);
                    break;
                case "hero"://英雄
                    __objRolePos.gameObject.SetActive(true);
                    __txtMeshName.gameObject.SetActive(true);

                    // For a hero, field 1 is the hero id. Its table entry's uiRes is parsed as a
                    // skin id, and that skin's exterior prefab is the model shown.
                    RoleTable.Config heroData = GameRoot.instance.gamePlayer.heroManager.GetHeroTableData(int.Parse(rewardValues[1]));
                    SkinShop.Config heroSkin = GameRoot.instance.gamePlayer.heroManager.GetHeroSkinModel(int.Parse(heroData.uiRes));

                    __CreateSpineObj(heroSkin.exterior);

                    __txtMeshName.text = GameRoot.instance.languageController.GetStringById(heroData.nameIndex);
                    break;
                case "skin": //皮肤
                    {
                        __txtMeshName.gameObject.SetActive(true);
                        __objRolePos.gameObject.SetActive(true);

                        // For a skin, field 1 is used directly as the skin id.
                        SkinShop.Config skin = GameRoot.instance.gamePlayer.heroManager.GetHeroSkinModel(int.Parse(rewardValues[1]));


                        __CreateSpineObj(skin.exterior);

                        __txtMeshName.text = GameRoot.instance.languageController.GetStringById(skin.name);
                        break;
                    }
            }
        }

        void __CreateSpineObj(string path)
        {
            HomeCommMethod.DestroyInObj(__objRolePos, false);

            var spinePrefab = GameUtils.GameTools.GetResource<GameObject>(path);
            // A missing resource only logs an error, and the role position is left without a
            // model.
            if (spinePrefab == null)
            {
                Debug.LogError(path + "资源为空");
            }
            else
            {
                GameObject model = Instantiate(spinePrefab);

                if (model == null)
                {
                    Debug.LogError(path + "资源为空");
                }
                else
                {
                    // The model is scaled by 1.3 on every axis and then parented, keeping its
                    // local layout.
                    model.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
                    model.transform.SetParent(__objRolePos.transform, false);
                }


            }
        }

        #endregion

    }
}
