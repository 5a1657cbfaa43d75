/*
 * Sends head-change requests and reads the reply. The reply is not read for a head id, so the
 * caller passes the requested id to Response_OnModifyHead. That method stores the id on success
 * and returns the state code.
 */
using System.IO;
using com.storm.message;
using com.storm.message.player;

namespace Logic
{
    /// <summary>
    /// 头像管理: 修改头像的请求与回复
    /// </summary>
    public class HeadManager
    {
        /// <summary>
        /// 请求修改头像
        /// </summary>
        public void Request_OnModifyHead(string headId)
        {
            ModifyHeadRequest request = new ModifyHeadRequest();
            request.headId = headId;
            GameRoot.instance.SendData(request.cmd, request, true);
        }

        /// <summary>
        /// 修改头像回复: 成功时玩家头像改为headId, 返回错误码
        /// </summary>
        public int Response_OnModifyHead(MemoryStream memStream, int length, string headId)
        {
            GameRoot.instance.DestroyLoading(false);
            ModifyHeadResponse response = Message.ProtoMsgHeader.GetMsg<ModifyHeadResponse>(memStream, length);
            if (response.state == ErrorCode.OK)
                GameRoot.instance.gamePlayer.HeadImg = headId;
            return (int)response.state;
        }
    }
}
