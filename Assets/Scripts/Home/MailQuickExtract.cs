/*
 * Handles a quick-claim click on a mail item. It destroys its own button. If ids remain, it spawns
 * another quick-extract panel under the mail panel, hands it the same id list and system, switches
 * the item from the unread image to the read image, and drops the first id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Home
{
	namespace MailSystem
	{
		class MailQuickExtract : MonoBehaviour
		{
			//按钮
			public GameObject quickExtract;
			//mailId列表
			public List<string> mailIdList;

			public HomeSystem system;

			public GameObject panelMailItem;

			//快速领取
			public void quickExtractClick()
			{
				Debug.Log("快速领取");
				Destroy(quickExtract);
				if (mailIdList.Count > 0)
				{

					GameObject mailQuickExtractPrefab = Instantiate(Resources.Load("UI/EmailPrefabs/Panel_mailQuickExtract")) as GameObject;
					mailQuickExtractPrefab.transform.SetParent(system.mainPannel.mailPanel.transform, false);
					MailQuickExtract script = mailQuickExtractPrefab.GetComponent<MailQuickExtract>();
					script.quickExtract = mailQuickExtractPrefab;
					// The list object is shared, so the removal below is also seen by the new
					// panel.
					script.mailIdList = mailIdList;
					script.system = system;

					//改图片为已读
					Image WeiduImg = panelMailItem.transform.Find("Img_WeiDu").gameObject.GetComponent<Image>();
					Image YiduImg = panelMailItem.transform.Find("Img_YiDu").gameObject.GetComponent<Image>();
					WeiduImg.gameObject.SetActive(false);
					YiduImg.gameObject.SetActive(true);

					mailIdList.RemoveAt(0);
				}
			}
		}
	}
}
