/*
 * A friend search result row that opens a friend application popup, passing it the row's player id
 * and a reference to the popup's own root.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 好友搜索item逻辑
/// </summary>
namespace Home
{
	public class SearchFriendItem : BaseFriendItem 
	{

		public string PlayerID;//玩家ID	
		private GameObject InputPopUp;//添加好友弹出框
		public GameObject objVip;//vip标记

		public Button Btn_AddFriend;//完成
		public Text Text_AddFriend_complete;

		/// <summary>
		/// 点击添加好友事件
		/// </summary>
		public void OnAddFriendClick()
		{
			// Unity reports a destroyed object as null, so repeated clicks are ignored while the
			// popup exists, but it can open again once it has been destroyed.
			if ( InputPopUp == null)
			{
				// 动态加载创建预制体clanPopUp
				string strUIPath = string.Format(Logic.CommStaticVariable.UI_PopUpPath, "Panel_FriendApplic");
				GameObject InputPopUpPrefab = (GameObject)Instantiate(Resources.Load(strUIPath));  
				PopUpFriendApplic Addscript = InputPopUpPrefab.GetComponent<PopUpFriendApplic>();	
				Addscript.PlayerID = PlayerID;
				Addscript.ThisNode = InputPopUpPrefab;
				InputPopUp = InputPopUpPrefab;
				
				// Placed under the third popup layer of the UI root, keeping local layout.
				InputPopUpPrefab.transform.SetParent(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.PopUp_ThirdHierarchy).transform,false);
			}
		}
		

	}
}
