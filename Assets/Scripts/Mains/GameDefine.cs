/*
 * Inspector-set network and timing settings. Host maps serverType to an HTTP base address, one per
 * enum value, and the default branch returns the same address as 外网内部研发服务器.
 */
using UnityEngine;
using Component;
using Utils;

public class GameDefine : MonoBehaviour
{

	public enum SERVER_TYPE
	{
		dorvito,
		内网服务器,
		外网服务器,
		外网内部研发服务器,
		茄子测试服
	}

	/// <summary>
	/// Compile-time constant, readable as GameDefine.NET_MAX_DATA_SIZE without an instance.
	/// </summary>
	public const int NET_MAX_DATA_SIZE = 1024;

	/// <summary>
	/// Defaults to the first enum value unless set in the inspector.
	/// </summary>
	public SERVER_TYPE serverType = SERVER_TYPE.dorvito;

	/// <summary>
	/// ip http
	/// </summary>
	public string Host
	{
		get
		{
			switch (serverType)
			{
				case SERVER_TYPE.dorvito:
					return "http://192.168.1.88:10011/";
				case SERVER_TYPE.内网服务器:
					return "http://192.168.1.139:10011/";
				case SERVER_TYPE.外网服务器:
					return "http://203.0.113.1:10011/";
				case SERVER_TYPE.外网内部研发服务器:
					return "http://203.0.113.2:10012/";
				case SERVER_TYPE.茄子测试服:
					return "http://game-test.example";
				default:
					return "http://203.0.113.2:10012/";
			}
		}
	}

	public float logicElapse;

	public string connectIP;

	public int connectPort;

	public float heartBeatElapse;

	/// <summary>
	/// 资源服务器地址
	/// </summary>
	public string resourceUrl;
	/// <summary>
	/// 每间隔多少秒执行命令
	/// </summary>
	public float IntervalTime = 0f;
	public System.DateTime initServerTime;
	public long serverTime;
	public System.TimeSpan clientSubServerTimeSpan;
}
