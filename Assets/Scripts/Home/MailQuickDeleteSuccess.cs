/*
 * When clicked, destroys whatever object is assigned as the delete button.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Home
{
	namespace MailSystem
	{
		public class MailQuickDeleteSuccess : MonoBehaviour 
		{
			public GameObject buttonDelete;

			/// <summary>
			/// 快速删除
			/// </summary>
			public void deleteMailClick()
			{
				Destroy(buttonDelete);
			}
		}
	}
}
