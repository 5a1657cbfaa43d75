/*
 * Head icon picker. Start caches the HomeSystem, registers a MODIFY_HEAD_RESPONSE handler that
 * OnDestroy removes, hides the main panel's bars once, and starts a coroutine that creates one
 * HeadIconUIItem per head table row, marked as owned when the player's headList holds its id. When
 * the response arrives, headId is passed to the head manager; success closes the panel and
 * refreshes the head icon in the top bar and the statistics widget, failure shows an error box.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Table;
using UnityEngine;
using Utils;
using com.storm.message;
using Component;
using Home;
using com.storm.common.model.player;
using Logic;
using PFUI;

public class HeadIconPanel : MonoBehaviour
{
	/// <summary>
	/// True until Start hides the main UI; onBackClick restores it only while false, then sets it
	/// back.
	/// </summary>
	public bool isSetUI = true;

	private Home.HomeSystem system;
	public GameObject obj_Parent;
	// 头像Id
	public string headId;
	// 拥有的头像列表
	private List<string> headList;
	 
	// 属性界面
	public PlayerStatisticsInfoWidget playerStatisticsInfoWidget;
	void Start()
	{

		system = GameRoot.instance.currentGameState as Home.HomeSystem;

		//添加监听
		system.netMsgMap.RegisterEvent((int)G2C_PROTO.MODIFY_HEAD_RESPONSE, OnModifyHeadResponse);

		if (isSetUI)
		{
			system.mainPannel.playerFooterUI.MoveHidden();
			system.mainPannel.playerTopUI.MoveHidden();
			system.mainPannel.playerHeadUI.panelButton.SetActive(false);
			system.mainPannel.playerHeadUI.panelBackMain.SetActive(true);
			system.mainPannel.playerHeadUI.panelGold.SetActive(false);
			system.mainPannel.playerHeadUI.panelGem.SetActive(false);
			system.mainPannel.playerHeadUI.objs.Add(this.gameObject);
			isSetUI = false;
		}
		Init();
	}

	/// <summary>
	/// 修改头像
	/// </summary>
	void OnModifyHeadResponse(MemoryStream memStream, int length)
	{
		// headId is read at response time. Zero means success; any other code is also used as a
		// language-table id for the error text.
		int errcode = GameRoot.instance.gamePlayer.headManager.Response_OnModifyHead(memStream, length, headId);
		if (errcode == 0)
		{
            // 点击事件
            onBackClick();
			// 更新头像
			system.mainPannel.playerTopUI.InitHeadIcon();
			// 属性界面更新头像
			playerStatisticsInfoWidget.InitHeadIcon();
		}
		else
		{
			var widget = MessageBox.Instance().ShowMsgBox(CommMethod.GetStrLanguage(errcode));
		}
	}
	private void OnDestroy()
	{
		system.netMsgMap.UnRegisterMessage((int)G2C_PROTO.MODIFY_HEAD_RESPONSE, OnModifyHeadResponse);
	}
	private void Update()
	{

	}


	void Init()
	{
		headList = GameRoot.instance.gamePlayer.headList;
		int count = GameTableManager.instance.GetTable<HeadDataTable>().configs.Count;
		StartCoroutine(CreateHeadIconItems(count));
	}

	private IEnumerator CreateHeadIconItems(int count)
	{
		// yield return null waits one frame per item, so a table of 30 heads fills in over 30
		// frames.
		for (int i = 0; i < count; i++)
		{
			HeadDataTable.Config headConfig = GameTableManager.instance.GetTable<HeadDataTable>().configs[i];
			GameObject go = Instantiate(Resources.Load("UI/HomeUI/HeadIconUIItem") as GameObject);
			go.transform.SetParent(obj_Parent.transform, false);
			HeadIconUIItem headIconUIItem = go.GetComponent<HeadIconUIItem>();
			if (headList.Contains(headConfig.id.ToString()))
			{
				headIconUIItem.Init(headConfig, true, this);
			}
			else
			{
				headIconUIItem.Init(headConfig, false, this);
			}
			yield return null;
		}
	}
	public void onBackClick()
	{
		GameObject.Destroy(this.gameObject);
		if (!isSetUI)
		{
			system.mainPannel.playerFooterUI.MoveShow();
			system.mainPannel.playerTopUI.MoveShow();
			system.mainPannel.ResetToggle();
			system.mainPannel.ResetButton();
			system.mainPannel.playerHeadUI.panelButton.SetActive(true);
			system.mainPannel.playerHeadUI.panelBackMain.SetActive(false);
			system.mainPannel.playerHeadUI.panelGold.SetActive(true);
			system.mainPannel.playerHeadUI.panelGem.SetActive(true);
			isSetUI = true;
			Logic.RedDotModel.Single.IsRefRedDot = true;
		}
	}
}
