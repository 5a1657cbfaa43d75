/*
 * One tile in the battle-mode list. Index -1 is a placeholder with no name and a fixed icon, and
 * clicking it only shows message 139049; other indexes point into the war mode table. Only the
 * room leader can pick a mode: picking the mode already set just goes back, and any other mode
 * asks the panel to change.
 */
using Logic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlayingMethodUIItem : MonoBehaviour {

    public TextMeshProUGUI txt_Name;
    public Image img_Icon;

    private int __index;

    private TaskUIPanel __taskUIPanel;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Init(int index, TaskUIPanel taskUIPanel)
    {
        __index = index;
        __taskUIPanel = taskUIPanel;
        if (index == -1)
        {
            txt_Name.text = "";
            img_Icon.sprite = Resources.Load<Sprite>("Art/BattleIcon/manchongzhwegba");
        }
        else
        {
            // index must be a valid position in configs.
            var modeConfig = Table.GameTableManager.instance.GetTable<Table.WarModeTable>().configs[index];
            txt_Name.text = CommMethod.GetStrLanguage(modeConfig.nameIndex);
            img_Icon.sprite = Resources.Load<Sprite>(modeConfig.battleBanner);
        }
    }

    public void OnClick()
    {
        if (__index == -1)
        {
            Home.MessageBox.Instance().ShowMsgBox(CommMethod.GetStrLanguage(139049));
        }
        else
        {
            var roomMsgInfo = GameRoot.instance.gamePlayer.roomMsgInfo;
            var modeConfig = Table.GameTableManager.instance.GetTable<Table.WarModeTable>().configs[__index];
            if (roomMsgInfo.leaderId != GameRoot.instance.gamePlayer.playerId)
            {
                Home.MessageBox.Instance().ShowMsgBox(CommMethod.GetStrLanguage(150009));
                return;
            }
            else
            {
                // The table id is turned into a string to match the room's warModeId.
                if (roomMsgInfo.warModeId == modeConfig.id.ToString())
                {
                    __taskUIPanel.onBackClick();
                }
                else
                    __taskUIPanel.BattleChangeModeRequest(modeConfig.id.ToString());

            }
        }
    }
}
