/*
 * Sends a friend request for PlayerID. It listens once for the result, shows a message and
 * destroys ThisNode; OnDestroy drops the listener if the popup closes before the reply.
 */
using Logic;
using UnityEngine;

namespace Home
{
    /// <summary>
    /// 添加好友的确认弹框
    /// </summary>
    public class PopUpFriendApplic : MonoBehaviour
    {
        public string PlayerID;
        public GameObject ThisNode;

        public void OnClickSend()
        {
            // Removing before adding keeps only one subscription when the button is pressed more
            // than once.
            GameRoot.instance.gamePlayer.friendsManager.AddFriend_Event -= FriendsManager_AddFriend_Event;
            GameRoot.instance.gamePlayer.friendsManager.AddFriend_Event += FriendsManager_AddFriend_Event;
            GameRoot.instance.gamePlayer.friendsManager.Request_AddFriend(PlayerID, com.storm.message.friend.AddFriedType.ADDFRIED_TYPE_PLAYER);
        }

        void FriendsManager_AddFriend_Event(int state)
        {
            GameRoot.instance.gamePlayer.friendsManager.AddFriend_Event -= FriendsManager_AddFriend_Event;
            // State 0 shows language text 155. Any other state is used directly as the language
            // id.
            MessageBox.Instance().ShowMsgBox(CommMethod.GetStrLanguage(state == 0 ? 155 : state));
            OnClickClose();
        }

        private void OnDestroy()
        {
            GameRoot.instance.gamePlayer.friendsManager.AddFriend_Event -= FriendsManager_AddFriend_Event;
        }

        public void OnClickClose()
        {
            // This destroys ThisNode, which can be a parent of this component, not only its own
            // object.
            Destroy(ThisNode);
        }
    }
}
