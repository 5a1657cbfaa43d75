using System.Collections.Generic;
using com.storm.message;

namespace Logic
{
    /// <summary>
    /// 玩家数据 (GameRoot.instance.gamePlayer), 登录回复填充
    /// </summary>
    public class GamePlayer
    {
        public string playerId;
        public string userId;
        public string roleName;
        public int level;
        public int exp;
        /// <summary>
        /// 当前英雄id
        /// </summary>
        public string heroId;
        /// <summary>
        /// 奖杯数
        /// </summary>
        public int curCup;
        /// <summary>
        /// 头像id
        /// </summary>
        public string HeadImg;
        public int gold;
        public int diamond;
        public HeadManager headManager = new HeadManager();
        /// <summary>
        /// 拥有的头像id
        /// </summary>
        public List<string> headList = new List<string>();
        /// <summary>
        /// 当前英雄的等级和经验
        /// </summary>
        public int heroLv;
        public int heroExp;
        /// <summary>
        /// 所在房间(不在房间为null)
        /// </summary>
        public RoomMsgInfo roomMsgInfo;
        /// <summary>
        /// 战队id(没有为空), 职位(3队长, 大于1可审批), 战队人数上限
        /// </summary>
        public string unionId;
        public int untionTitle;
        /// <summary>
        /// One cap for the player, shown under every team row rather than per team.
        /// </summary>
        public int unionMaxNum;
        public bool isDoNotDisturb;
        public bool intimacyInviteEnable;
        public string inviteCode;
        /// <summary>
        /// 新手引导进度
        /// </summary>
        public int guideStep;
        /// <summary>
        /// 战斗中本地玩家的阵营
        /// </summary>
        public int warCamp;
        /// <summary>
        /// Created with the player, so these are never null unless replaced.
        /// </summary>
        public HeroManager heroManager = new HeroManager();
        public FriendsManager friendsManager = new FriendsManager();
        public ItemManager itemManager = new ItemManager();
        /// <summary>
        /// 荣誉之路各段位奖励的领取状态
        /// </summary>
        public List<com.storm.message.player.MyWayMsgInfo> myWayList = new List<com.storm.message.player.MyWayMsgInfo>();
        /// <summary>
        /// 战斗中本地玩家的sid（战斗服消息头）和玩家下标
        /// </summary>
        public int warRoleSid;
        public int warRoleIndex;
    }
}
