using UnityEngine;
using Table;
using Utils;

namespace War.GameMode.Config
{
    /// <summary>
    /// Inspector-set tuning values for the boss mode. Unity saves public fields by name, so
    /// renaming a field drops the value already stored in scenes and prefabs.
    /// </summary>
    public class BossConfig : MonoBehaviour
    {
        /// <summary>
        /// 生成位置!
        /// </summary>
        public Vector3[] startPosition;

        /// <summary>
        /// 生成位置的距离
        /// </summary>
        public float startPositionRadius;

        /// <summary>
        /// 玩家复活时间！
        /// </summary>
        public float playerReliveTime;

        /// <summary>
        /// 最大分数！
        /// </summary>
        public int maxScore;

        /// <summary>
        /// boss的位置！
        /// </summary>
        public Vector3 bossPosition;

        /// <summary>
        /// 花的位置！
        /// </summary>
        public Vector3[] flowerPositions;

        /// <summary>
        /// 花的半径！
        /// </summary>
        public float flowerRadius;

        /// <summary>
        /// 添加道具开始时间
        /// </summary>
        public float addHPItemStartRefreshTime;

        /// <summary>
        /// 刷新添加道具CD
        /// </summary>
        public float addHPItemRefreshCD;

        /// <summary>
        /// 刷新补血道具的位置
        /// </summary>
        public Vector3[] addHPItemPositions;

        /// <summary>
        /// 补血道具
        /// </summary>
        public int addHPItemId;

        /// <summary>
        /// 刷新大补血道具时间
        /// </summary>
        public float bigAddHPItemRefreshTime;

        /// <summary>
        /// 大补血道具的位置
        /// </summary>
        public Vector3[] bigAddHPItemPositions;

        /// <summary>
        /// 大补血道具
        /// </summary>
        public int bigAddHPItemId;


        /// <summary>
        /// 添加/刷新角色道具 位置
        /// </summary>
        public Vector3[] addRoleItemPositions;

        /// <summary>
        /// 添加/刷新角色道具开始时间
        /// </summary>
        public float addRoleItemStartRefreshTime;

        /// <summary>
        /// 角色道具
        /// </summary>
        public int addRoleItemId;

        /// <summary>
        /// 角色道具刷新cd时间
        /// </summary>
        public float addRoleItemRefreshTime;

        /// <summary>
        /// boss生成了多少朵花！
        /// </summary>
        public int bossCreateFlowerCount;

        /// <summary>
        /// 占领花每一帧的百分比！
        /// </summary>
        public int flowerOccupyPercentPerFrame;

        /// <summary>
        /// 开始刷新花时间.
        /// </summary>
        public int startFlowerRefreshTime;

        /// <summary>
        /// boss存活的时间.
        /// </summary>
        public int bossKeepTime;

        /// <summary>
        /// boss复活时间.
        /// </summary>
        public float bossReliveTime;

        /// <summary>
        /// boss死亡后刷新花的时间.
        /// </summary>
        public int bossDeadFlowerRefreshTime;

        /// <summary>
        /// 创建boss加分.
        /// </summary>
        public int createBossAddScore;

        /// <summary>
        /// 杀死玩家加分.
        /// </summary>
        public int killPlayerAddScore;

        /// <summary>
        /// 占领花朵加分.
        /// </summary>
        public int occupyFlowerAddScore;

        /// <summary>
        /// 因为boss时杀死玩家的额外得分.
        /// </summary>
        public int createBossKillPlayerExternalScore;

        /// <summary>
        /// 积分倍数生效的秒数.
        /// </summary>
        public int scoreMultiPassSecond;

        /// <summary>
        /// 积分倍数.
        /// </summary>
        public float scoreMulti;

        /// <summary>
        /// bossId.
        /// </summary>
        public int bossId;

        /// <summary>
        /// A buff id, kept as an int like translateActionBuffId and grassSneakBuffId. It has no
        /// summary of its own.
        /// </summary>
        public int sneakShowBuffId;

		/// <summary>
		/// BOSSAI
		/// </summary>
		public string bossAI;

        /// <summary>
        /// A resource path held as a plain string. Moving or renaming the asset does not update it,
        /// so this must be edited by hand.
        /// </summary>
        public string flowerConfigUrl;

        /// <summary>
        /// 多倍积分提示资源路径
        /// </summary>
        public string doubleScoreTipUrl;

        /// <summary>
        /// 多倍积分bind名称.
        /// </summary>
        public string doubleScoreTipBindName;

        /// <summary>
        /// 传送点配置.
        /// </summary>
        public TranslatePointConfig[] translatePointConfigs;

        /// <summary>
        /// 传送动作BUFF配置
        /// </summary>
        public int translateActionBuffId;

        /// <summary>
        /// 草区域
        /// </summary>
        public int grassSneakBuffId;

        /// <summary>
        /// 移除草区域
        /// </summary>
        public int removeGrassSneakBuffId;
    }
}
