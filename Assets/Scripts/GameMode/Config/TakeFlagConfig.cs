using UnityEngine;

/// <summary>
/// Flag-capture settings. Occupy progress is a whole percent per frame, so the slowest nonzero rate
/// is 1.
/// </summary>
public class TakeFlagConfig : AbstractCommonConfig
{
	/// <summary>
	/// 旗帜位置
	/// </summary>
	public Vector3[] flagPositions;

	/// <summary>
	/// 旗帜占领半径
	/// </summary>
	public float flagRadius;

	/// <summary>
	/// 每帧旗帜占领百分比
	/// </summary>
	public int flagOccupyPercentPerFrame;

	/// <summary>
	/// 开始旗帜刷新时间
	/// </summary>
	public int startFlagRefreshTime;
}
