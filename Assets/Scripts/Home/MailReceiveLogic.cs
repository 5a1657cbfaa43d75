/*
 * Holds references to a mail item's add-item panel, its claim and delete buttons, and its receive
 * label.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Home
{
	public class MailReceiveLogic : MonoBehaviour 
	{
		public GameObject Panel_addItem;
		//接收按钮
		public Button buttonLingQu;
		//删除按钮
		public Button buttonDeltet;

		public Text TextReceive;
	}
}
