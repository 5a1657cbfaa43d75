/*
 * Icon picker: Init spawns one TeamIconUIItem under obj_Parent for each entry of GameRoot's
 * TeamIconDic, handing each the key, the value, the caller's string callback and this window's
 * close method.
 */
using UnityEngine;

public class SetTeamIconUIWindow : MonoBehaviour
{
	public GameObject obj_Parent;
	void Start () {
		
	}

	private System.Action<string> __action;
	/// <summary>
	/// 初始化UI
	/// </summary>
	public void Init(System.Action<string> action)
	{
		__action = action;
		System.Collections.Generic.Dictionary<string, string> iconDic = GameRoot.instance.TeamIconDic;
		foreach (var item in iconDic)
		{
			GameObject go = Instantiate(Resources.Load("UI/Team/TeamIconUIItem")) as GameObject;
			go.transform.SetParent(obj_Parent.transform, false);
			TeamIconUIItem teamItem = go.GetComponent<TeamIconUIItem>();
			teamItem.Init(item.Key, item.Value, __action, OnClickClose);
		}
	}

	public void OnClickClose()
	{
		GameObject.Destroy(this.gameObject);
	}
}
