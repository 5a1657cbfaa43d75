/*
 * Drives the player information panel and its avatar picker. CharacterPannel fills its icon from
 * stored player data on start, toggles a custom popup, and spawns the picker prefab under itself,
 * giving the picker a reference to its own root. CharacterSelectPicture builds 21 avatar buttons
 * and keeps the clicked id in head. On confirm it sends a modify-head request, and when the server
 * replies it updates the main panel's icon through HomeSystem.mainPannel and destroys itself. The
 * picker registers its response handler in Start and removes it in OnDestroy, and Start assumes
 * the current game state is a HomeSystem.
 */
using Logic;
using Net;
using UnityEngine;
using UnityEngine.UI;

namespace Home
{
    namespace CharacterInformation
    {
        /// <summary>
        /// 玩家信息主面板
        /// </summary>
        public class CharacterPannel : MonoBehaviour
        {
            //自定义按钮
            public GameObject buttonZiDingYi;
            //自定义弹出框
            public Image imgCustom;
            //头像库按钮
            public GameObject buttonAvatarLibrary;
            //更改姓名按钮
            public GameObject buttonChangeName;
            //相机按钮
            public GameObject buttonCamera;

            //玩家信息主面板
            public GameObject Panel_CharacterInformation;
			//修改图片
			public GameObject imgIcon;

			void Start () 
			{
				// imgIcon must carry an Image component, because the picture is written into it as
				// soon as the panel starts.
				HomeRoleGetPictureLogic.Instance().GetPicture(imgIcon.GetComponent<Image>());
			}

			/// <summary>
			/// 自定义点击事件
			/// </summary>
            public void OnZiDingYiClick()
            {
                // Only shows the popup; each of the three option handlers below hides it again.
                imgCustom.gameObject.SetActive(true);
            }

			/// <summary>
			/// 头像库点击事件
			/// </summary>
            public void OnAvatarLibraryClick()
            {
                Debug.Log("头像库");
                imgCustom.gameObject.SetActive(false);
                //Panel_SelectPicture  更换头像面板
                GameObject Panel_SelectPicture = Instantiate(Resources.Load("UI/RolePicture/Panel_SelectPicture")) as GameObject;
                // Passing false keeps the prefab's local layout instead of its world position when
                // it is reparented.
                Panel_SelectPicture.transform.SetParent(Panel_CharacterInformation.transform,false);
                CharacterSelectPicture ChSP = Panel_SelectPicture.GetComponent<CharacterSelectPicture>();
                // The picker destroys this root itself when it closes, so it needs the reference.
                ChSP.panelSelectPicture = Panel_SelectPicture;
            }

			/// <summary>
			/// 更改姓名
			/// </summary>
            public void OnChangeNameClick()
            {
                Debug.Log("更改姓名");
                imgCustom.gameObject.SetActive(false);
            }

			/// <summary>
			/// 相机点击事件
			/// </summary>
            public void OnCameraClick()
            {
                Debug.Log("相机");
                imgCustom.gameObject.SetActive(false);
            }

			/// <summary>
			/// 玩家信息返回按钮
			/// </summary>
            public void OnInformationBackClick()
            {
                // Removes this panel, then the first child of the second and of the first popup
                // layer under the UI root, returning to the home screen.
                Destroy(Panel_CharacterInformation);
                //返回主页
                Destroy(GameRoot.instance.uiRoot.GetChild(CommStaticVariable.PopUp_SecondHierarchy).GetChild(0).gameObject);
                Destroy(GameRoot.instance.uiRoot.GetChild(CommStaticVariable.PopUp_FirstHierarchy).GetChild(0).gameObject);
            }

        }

		/// <summary>
		/// 修改玩家头像
		/// </summary>
        public class CharacterSelectPicture : MonoBehaviour
        {
            //返回按钮
            public GameObject buttonBack;
            //更换头像面板
            public GameObject panelSelectPicture;
            //freeScrollView
            public Transform scrollPicture; 
            /// <summary>
            /// Cached in Start: OnDestroy uses it to unregister, and the response handler reads
            /// mainPannel from it.
            /// </summary>
            private HomeSystem system;
            //id
            string head;

            /// <summary>
            /// Keys 1 to 21 map to the button objects created in Start.
            /// </summary>
            private System.Collections.Generic.Dictionary<int, GameObject> pictureItemMap = new System.Collections.Generic.Dictionary<int, GameObject>();

            // Use this for initialization
            void Start()
            {
                system = GameRoot.instance.currentGameState as HomeSystem;
                // Registered once for each picker instance; the matching removal is in OnDestroy.
                system.netMsgMap.RegisterEvent((int)com.storm.message.G2C_PROTO.MODIFY_HEAD_RESPONSE, OnModifyHeadResponse);
				string[] textList = { "米一", "米二", "米三", "米四", "米五", "木六", "木七", "木八", "十九", "一十", "一一", "一二", "一三", "一四", "一五", "一六", "一七", "一八", "一九", "二十", "二一" };
                // The loop starts at 1, so i is both the picture id and the sprite file name under
                // Art/RoleIcon, and the label comes from textList[i - 1]; for example, id 21 takes
                // the last of the 21 labels.
                for (int i = 1; i <= 21; i++)
                {
                    GameObject buttonPicture = Instantiate(Resources.Load("UI/RolePicture/ButtonPicture")) as GameObject;
                    pictureItemMap.Add(i, buttonPicture);
                    CharacterPictureClick CPCli = buttonPicture.GetComponent<CharacterPictureClick>();
                    CPCli.pictureId = i;
                    CPCli.icon.sprite = Resources.Load<Sprite>("Art/RoleIcon/" + i);
                    CPCli.texName.text = textList[i-1];
                    CPCli.characterSelectPicture = this;
                    //设置父节点 
                    buttonPicture.transform.SetParent(scrollPicture.transform, false);
                }
            }

            void OnDestroy()
            {
                // Guards against the object being destroyed before Start has assigned system.
                if (system != null)
                    system.netMsgMap.UnRegisterMessage((int)com.storm.message.G2C_PROTO.MODIFY_HEAD_RESPONSE, OnModifyHeadResponse);
            }

			/// <summary>
			/// 点击头像
			/// </summary>
			/// <param name="pictureId">头像ID</param>
            public void OnClickPicture(int pictureId)
            {
				Debug.Log("id is ,....."+pictureId);
				// Stores only the selection; nothing is sent until OnReplaceClick.
				head = pictureId.ToString();
            }

            void OnModifyHeadResponse(System.IO.MemoryStream memStream, int length)
            {
                // The head manager parses the reply and returns its error code; head is the id
                // that was chosen before the request was sent.
                int state = GameRoot.instance.gamePlayer.headManager.Response_OnModifyHead(memStream, length, head);
                if (state == (int)com.storm.message.ErrorCode.NONE)
                {
                    //head并赋值
                    CharacterPannel pannel = system.mainPannel.Panel_CharacterInformation.GetComponent<CharacterPannel>();
                    // Loads the icon from the same path the picker buttons use, Art/RoleIcon/
                    // followed by the id.
                    Image img = pannel.imgIcon.GetComponent<Image>();
                    img.sprite = Resources.Load<Sprite>("Art/RoleIcon/" + head);
                }
                // The picker closes whether the change succeeded or failed.
                Destroy(panelSelectPicture);
            }

			/// <summary>
			/// 更换头像界面返回按钮
			/// </summary>
            public void onBackClick()
            {
                Destroy(panelSelectPicture);
            }

			/// <summary>
			/// 替换头像
			/// </summary>
            public void OnReplaceClick()
            {
                // Nothing is sent until a picture has been clicked.
                if (head != null)
                {
                    GameRoot.instance.gamePlayer.headManager.Request_OnModifyHead(head);
                }
            }
        }
    }
}
