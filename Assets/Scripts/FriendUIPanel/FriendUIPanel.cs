/*
 * Screen with a team tab and a friend tab, each backed by one widget prefab instantiated as a
 * child. Start hides the main panel's footer and top bars and puts the head bar into back-button
 * mode, then opens the friend tab; onBackClick destroys the panel and restores the main UI.
 * isSetUI makes the hide run once and the restore follow only a hide, while __type and __go
 * replace the old tab widget on each switch.
 */
using Table;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using Newtonsoft.Json;
using com.storm.message.friend;
using Home;
using Logic;
using System;

public class FriendUIPanel : MonoBehaviour
{

	private Home.HomeSystem system;
	public Image img_BuleTeam;
	public Image img_YellowTeam;
	public Image img_BuleFriend;
	public Image img_YellowFriend;

	void Start()
	{

		// Cached for all later calls; the current game state is expected to be a HomeSystem.
		system = GameRoot.instance.currentGameState as HomeSystem;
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

		__Init();
	}

	/// <summary>
	/// 初始化
	/// </summary>
	private void __Init()
	{
		OnClickFriend();
	}

	/// <summary>
	/// 点击队伍
	/// </summary>
	public void OnClickTeam()
	{
		// __type starts at 0, so the first tab call always proceeds; clicking the active tab does
		// nothing.
		if (__type == 1)
			return;

		__type = 1;
		img_BuleTeam.gameObject.SetActive(false);
		img_YellowTeam.gameObject.SetActive(true);
		img_BuleFriend.gameObject.SetActive(true);
		img_YellowFriend.gameObject.SetActive(false);

		if (__go)
		{
			GameObject.Destroy(__go);
		}

		__go = Instantiate(Resources.Load("UI/Team/TeamUIWidget")) as GameObject;
		__go.transform.SetParent(this.transform, false);
		// Only the team widget is registered on mainPannel.TeamUIWidget.
		system.mainPannel.TeamUIWidget = __go;
		this.CloseFriendUI();
	}


	/// <summary>
	/// 点击好友
	/// </summary>
	public void OnClickFriend()
	{
		if (__type == 2)
			return;

		__type = 2;
		img_BuleTeam.gameObject.SetActive(true);
		img_YellowTeam.gameObject.SetActive(false);
		img_BuleFriend.gameObject.SetActive(false);
		img_YellowFriend.gameObject.SetActive(true);

		if (__go)
		{
			GameObject.Destroy(__go);
		}

		__go = Instantiate(Resources.Load("UI/Friend/FriendUIWidget")) as GameObject;
		__go.transform.SetParent(this.transform, false);

		this.CloseFriendUI();
	}

	private int __type;
	private GameObject __go;

	public void onBackClick()
	{
		// Destroy takes effect after the current frame, so the restore code below still runs.
		GameObject.Destroy(this.gameObject);
		if (!isSetUI)
		{
			system.mainPannel.OnOpenMainUI();
			system.mainPannel.playerHeadUI.panelGold.SetActive(true);
			system.mainPannel.playerHeadUI.panelGem.SetActive(true);
			isSetUI = true;
			Logic.RedDotModel.Single.IsRefRedDot = true;
		}

		this.CloseFriendUI();
	}

    public void CloseFriendUI()
    {
        var system = (GameRoot.instance.currentGameState as HomeSystem);
        system.mainPannel.CloseFriendUi();
    }

	public bool isSetUI = true;
}
