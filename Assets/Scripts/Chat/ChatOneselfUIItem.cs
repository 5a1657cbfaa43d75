/*
 * Fills one chat row from a ChatInfo: head icon from the head table, a fixed localized name, a
 * channel-dependent tag, the message and an elapsed-time label. Init also resizes the background
 * and the row's own RectTransform to the text's preferred height plus 92, so 40 units of text make
 * both 132 tall.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class ChatOneselfUIItem : MonoBehaviour
{
	public TextMeshProUGUI txt_Name;
	public TextMeshProUGUI txt_Tag;
	public Text txt_Desc;
	public TextMeshProUGUI txt_Time;
	public RectTransform retran_Bg;

	public Image img_Icon;
	void Start()
	{

	}
	void Update()
	{

	}


	public void Init(Logic.ChatInfo chatInfo)
	{
		// HeadIcon must be a numeric string; int.Parse throws otherwise.
		Table.HeadDataTable.Config configModel = Table.GameTableManager.instance.GetTable<Table.HeadDataTable>().GetModelById(int.Parse(chatInfo.HeadIcon));
		img_Icon.sprite = Resources.Load<Sprite>(configModel.resourceAdress);
		txt_Name.text = Logic.CommMethod.GetStrLanguage(131121);
		// 聊天频道类型
		switch (chatInfo.type)
		{
			// 队伍频道
			case com.storm.message.chat.ChatType.SCT_PVP_TEAM:
				txt_Tag.text = null;
				break;
			case com.storm.message.chat.ChatType.SCT_GUILD:
				// Guild rows show text 131123 for the room leader and 131122 for others; unlisted
				// channels keep the previous tag.
				if (GameRoot.instance.gamePlayer.roomMsgInfo.leaderId == chatInfo.PlayerID)
				{
					txt_Tag.text = Logic.CommMethod.GetStrLanguage(131123);

				}
				else
				{
					txt_Tag.text = Logic.CommMethod.GetStrLanguage(131122);

				}
				break;
			// 世界
			case com.storm.message.chat.ChatType.SCT_WORLD:
				txt_Tag.text = null;
				break;
		}
		txt_Desc.text = chatInfo.Content;
		int sizeDelta = (int)txt_Desc.preferredHeight;
		retran_Bg.sizeDelta = new Vector2(retran_Bg.sizeDelta.x, 92 + sizeDelta);
		RectTransform rectTran = this.transform as RectTransform;
		rectTran.sizeDelta = new Vector2(rectTran.sizeDelta.x, 92 + sizeDelta);
		System.TimeSpan ts = System.DateTime.UtcNow - chatInfo.initialTime;
		long sec = System.Convert.ToInt64(ts.TotalSeconds);
		txt_Time.text = string.Format("{0} {1}", Home.HomeCommMethod.TimeChangeFront((int)sec), Logic.CommMethod.GetStrLanguage(131124));
	}
}
