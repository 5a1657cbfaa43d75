namespace SMessage
{
    /// <summary>
    /// 战斗服消息号（与 Message.MessageId 同值）
    /// </summary>
    public static class SMessageType
    {
        /// <summary>
        /// 各玩家的加载进度（服务器转发）
        /// </summary>
        public const ushort SCMSG_LOAD_WAR_PROGRESS = Message.MessageId.MSG_C2S_LOADING_PROGRESS;
    }
}
