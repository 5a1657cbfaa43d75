/*
 * Mall screen that lists MallBoxTable boxes, lets one be selected, and buys it. Start registers
 * OnBuyResponse for message 30060 on the current home state, and OnDestroy unregisters it, so the
 * panel needs the home state to be current. Buying opens a cost panel on the fourth layer whose
 * button sends the purchase with the loading mask. The reply closes the mask and panel, checks the
 * state, and opens the reward screen on the third layer, which reads rewards from the latest
 * balance push.
 */
using System.IO;
using com.storm.message.mall;
using Home;
using Logic;
using Table;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商城: 宝箱页列出MallBoxTable的宝箱(价格); 选中一个后购买, 确认框(第4层)付金币, 服务器给出宝箱内容, 在获得奖励界面(第3层)显示
/// </summary>
public class MallUIPanel : MonoBehaviour
{
    public Transform scroll_BoxItem;
    public GameObject buttonBuy;

    private HomeSystem __homeSystem;
    private MallBoxTable.Config __selectedBox;
    private GameObject __selectedMark;
    private GameObject __currencyPanel;

    private void Start()
    {
        __homeSystem = GameRoot.instance.currentGameState as HomeSystem;
        __homeSystem.netMsgMap.RegisterEvent(30060, OnBuyResponse);
    }

    private void OnDestroy()
    {
        __homeSystem.netMsgMap.UnRegisterMessage(30060, OnBuyResponse);
    }

    /// <summary>
    /// 宝箱页: 每个宝箱一格(第0个子节点点击选中, 第1个显示价格, 第2个为选中标记)
    /// </summary>
    public void OnValueChanged_Box(bool isOn)
    {
        // Old cells are always cleared, so turning the tab off empties the list and turning it on
        // rebuilds it.
        HomeCommMethod.DestroyInObj(scroll_BoxItem.gameObject);
        if (!isOn)
            return;
        MallBoxTable table = GameTableManager.instance.GetTable<MallBoxTable>();
        for (int i = 0; i < table.configs.Count; ++i)
        {
            MallBoxTable.Config box = table.configs[i];
            GameObject item = Instantiate(Resources.Load<GameObject>(CommStaticVariable.UI_Mall + "MallBoxUIItem"), scroll_BoxItem, false);
            // Cells are placed by hand 200 units apart, e.g. the third box sits at x = 400.
            item.transform.localPosition = new Vector3(i * 200, 0, 0);
            item.transform.GetChild(1).GetComponent<Text>().text = box.price.ToString();
            // box and item are declared inside the loop, so each listener captures its own cell.
            item.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => __OnSelectBox(box, item.transform.GetChild(2).gameObject));
        }
    }

    private void __OnSelectBox(MallBoxTable.Config box, GameObject mark)
    {
        // Hiding the previous mark keeps exactly one selection lit.
        if (__selectedMark != null)
            __selectedMark.SetActive(false);
        __selectedBox = box;
        __selectedMark = mark;
        mark.SetActive(true);
        buttonBuy.SetActive(true);
    }

    /// <summary>
    /// 购买选中的宝箱: 弹出付费确认框(价格)
    /// </summary>
    public void OnClickBuy()
    {
        __currencyPanel = Instantiate(Resources.Load<GameObject>(CommStaticVariable.UI_Mall + "PanelMallCurrency"), GameRoot.instance.uiRoot.GetChild(CommStaticVariable.PopUp_FourthHierarchy), false);
        Transform cost = __currencyPanel.transform.Find("ButtonRightCost");
        cost.Find("Txt_Cost").GetComponent<Text>().text = __selectedBox.price.ToString();
        // Each tap sends another request; the panel stays open until the reply arrives.
        cost.GetComponent<Button>().onClick.AddListener(() =>
        {
            ShopResourceBuyGoodsRequest request = new ShopResourceBuyGoodsRequest { dataId = __selectedBox.id.ToString() };
            GameRoot.instance.SendData(request.cmd, request, true);
        });
    }

    /// <summary>
    /// 购买结果: 关闭确认框; 成功时宝箱内容已随余额变化推送, 在获得奖励界面显示, 否则提示原因
    /// </summary>
    private void OnBuyResponse(MemoryStream memStream, int length)
    {
        GameRoot.instance.DestroyLoading(false);
        Destroy(__currencyPanel);
        // On a failed state it stops here, with the cost panel already closed.
        if (!CommMethod.CheckState(Message.ProtoMsgHeader.GetMsg<ShopResourceBuyGoodsResponse>(memStream, length).state))
            return;
        StoreSurplusDisplay display = Instantiate(Resources.Load<StoreSurplusDisplay>("UI/Common/ReceiveUI/Panel_CommReceiveUI"), GameRoot.instance.uiRoot.GetChild(CommStaticVariable.PopUp_ThirdHierarchy), false);
        display.GetUpdateData(UpdatePlayerDataModel.Single, StoreSurplusDisplay.BoxType.NO);
    }

    public void OnClickBack()
    {
        Destroy(gameObject);
    }
}
