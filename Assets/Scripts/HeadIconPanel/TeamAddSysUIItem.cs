/*
 * Shows one team-join system message and lets the player accept or refuse it. Init stores the
 * message object and lays the row out by actionType; Start listens for union system-message
 * notifications, and a notification entry whose id matches the stored message re-runs Init with
 * the new data and stops listening. OnCLickOk and OnCLickNo check the player's title, then send
 * UnionFeedbackAddRequest with the stored id, registering a response handler that removes itself
 * on arrival.
 */
using System.IO;
using Table;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using Newtonsoft.Json;
using com.storm.message.friend;
using Home;
using Logic;
using Message;
using com.storm.message;

public class TeamAddSysUIItem : MonoBehaviour
{
	private Home.HomeSystem system;
	public GameObject obj_Parent;
	public GameObject obj_Untreated;
	public Image img_Bg;
	public Image img_Icon;
	public Text txt_Name;
	public Text txt_Desc;
	public Text txt_Name1;
	public Text txt_Desc1;


	void Start()
	{

		system = GameRoot.instance.currentGameState as Home.HomeSystem;
		this.AddNetEvent();
	}



	void AddNetEvent()
	{
		system.netMsgMap.RegisterEvent((int)G2C_PROTO.NOTIFY_UNION_SYSTEM_MSG_RESPONSE, OnNotifyUnionSystemMsgResponse);
	}

	void RemoveNetEvent()
	{
		system.netMsgMap.UnRegisterMessage((int)G2C_PROTO.NOTIFY_UNION_SYSTEM_MSG_RESPONSE, OnNotifyUnionSystemMsgResponse);
	}

	void OnUnionFeedbackAddResponse(MemoryStream memStream, int length)
	{
		GameRoot.instance.DestroyLoading(false);
		// Removing the handler here makes it fire once per request; each request registers it
		// again before sending.
		system.netMsgMap.UnRegisterMessage((int)G2C_PROTO.UNION_FEEDBACK_ADD_RESPONSE, OnUnionFeedbackAddResponse);
		UnionFeedbackAddResponse msg = ProtoMsgHeader.GetMsg<UnionFeedbackAddResponse>(memStream, length);
		// Success changes nothing here; the row only updates when a later notification carries the
		// same id.
		if (msg.state == ErrorCode.SC_SUCCESS)
		{

		}
		else
		{
			// The error state is cast to int and used as the language id for the message.
			var window = Home.MessageBox.Instance().ShowMsgBox(CommMethod.GetStrLanguage((int)msg.state));
		}

	}


	/// <summary>
	/// 确认系统消息
	/// </summary>
	public void UnionFeedbackAddRequest(string sysMsgId, bool agree)
	{
		system.netMsgMap.RegisterEvent((int)G2C_PROTO.UNION_FEEDBACK_ADD_RESPONSE, OnUnionFeedbackAddResponse);
		UnionFeedbackAddRequest msg = new UnionFeedbackAddRequest();
		msg.sysMsgId = sysMsgId;
		msg.agree = agree;
		GameRoot.instance.SendData((int)msg.cmd, msg, true);
	}

	/// <summary>
	/// 通知队伍消息
	/// </summary>
	void OnNotifyUnionSystemMsgResponse(MemoryStream memStream, int length)
	{
		NotifyUnionSystemMsgResponse msg = ProtoMsgHeader.GetMsg<NotifyUnionSystemMsgResponse>(memStream, length);
		for (int i = 0; i < msg.systemMsgs.Count; i++)
		{
			var type = new { id = 0 };
			type = JsonConvert.DeserializeAnonymousType(msg.systemMsgs[i], type);

			UnionSystemInfo<UnionAddSystemMsg> otherInfo = __unionSystemInfo as UnionSystemInfo<UnionAddSystemMsg>;
			UnionSystemInfo<UnionAddSystemMsg> info = JsonConvert.DeserializeObject<UnionSystemInfo<UnionAddSystemMsg>>(msg.systemMsgs[i]);
			// Both ids are compared as strings, e.g. a stored "15" matches an entry with id 15,
			// and that entry replaces the displayed data.
			if (info.id.ToString() == otherInfo.id)
			{
				Init(info);
				// Stops after the first match; OnDestroy's RemoveNetEvent later calls unregister
				// for the same handler again.
				system.netMsgMap.UnRegisterMessage((int)G2C_PROTO.NOTIFY_UNION_SYSTEM_MSG_RESPONSE, OnNotifyUnionSystemMsgResponse);
			}
		}
	}

	void OnDestroy()
	{
		this.RemoveNetEvent();
	}


	/// <summary>
	/// Raw object from Init; other methods cast it back to
	/// UnionSystemInfo&lt;UnionAddSystemMsg&gt;, so any other type makes those casts null.
	/// </summary>
	public object __unionSystemInfo;
	/// <summary>
	/// 初始化
	/// </summary>
	public void Init(object unionSystemInfo)
	{
		__unionSystemInfo = unionSystemInfo;
		UnionSystemInfo<UnionAddSystemMsg> info = unionSystemInfo as UnionSystemInfo<UnionAddSystemMsg>;
		UnionAddSystemMsg sysMsg = info.sysMsg;
		RectTransform rectTran = obj_Parent.GetComponent<RectTransform>();
		// 0 shows obj_Untreated at height 220 with the sender's head, name and text; 1 and 2 hide
		// it and show an 80-tall line with a background sprite and managerName formatted into
		// string 131135 or 131136. Any other actionType leaves the layout untouched.
		switch (sysMsg.actionType)
		{
			case 0:
				rectTran.sizeDelta = new Vector2(rectTran.sizeDelta.x, 220);
				obj_Untreated.SetActive(true);
				img_Bg.gameObject.SetActive(false);
				// playerHead must parse as an int to find the head table row.
				HeadDataTable.Config headConfig = GameTableManager.instance.GetTable<HeadDataTable>().GetModelById(int.Parse(sysMsg.playerHead));
				img_Icon.sprite = Resources.Load<Sprite>(headConfig.resourceAdress);
				txt_Name.text = sysMsg.playerName;
				txt_Desc.text = sysMsg.addText;
				break;
			case 1:
				rectTran.sizeDelta = new Vector2(rectTran.sizeDelta.x, 80);
				obj_Untreated.SetActive(false);
				img_Bg.gameObject.SetActive(true);
				img_Bg.sprite = Resources.Load<Sprite>("Art/Bg/tongyi");
				txt_Name1.text = sysMsg.playerName;
				txt_Desc1.text = string.Format(CommMethod.GetStrLanguage(131135), sysMsg.managerName);
				break;
			case 2:
				rectTran.sizeDelta = new Vector2(rectTran.sizeDelta.x, 80);
				obj_Untreated.SetActive(false);
				img_Bg.gameObject.SetActive(true);
				img_Bg.sprite = Resources.Load<Sprite>("Art/Bg/jujue");
				txt_Name1.text = sysMsg.playerName;
				txt_Desc1.text = string.Format(CommMethod.GetStrLanguage(131136), sysMsg.managerName);
				break;
		}

	}

	public void OnCLickOk()
	{
		// Only a untionTitle above 1 may answer; otherwise language string 117 is shown and
		// nothing is sent.
		if (GameRoot.instance.gamePlayer.untionTitle > 1)
		{
			UnionSystemInfo<UnionAddSystemMsg> info = __unionSystemInfo as UnionSystemInfo<UnionAddSystemMsg>;
			this.UnionFeedbackAddRequest(info.id, true);
		}
		else
		{
			var widget = MessageBox.Instance().ShowMsgBox(CommMethod.GetStrLanguage(117));
		}

	}

	public void OnCLickNo()
	{
		if (GameRoot.instance.gamePlayer.untionTitle > 1)
		{
			UnionSystemInfo<UnionAddSystemMsg> info = __unionSystemInfo as UnionSystemInfo<UnionAddSystemMsg>;
			this.UnionFeedbackAddRequest(info.id, false);
		}
		else
		{
			var widget = MessageBox.Instance().ShowMsgBox(CommMethod.GetStrLanguage(117));
		}

	}
}
