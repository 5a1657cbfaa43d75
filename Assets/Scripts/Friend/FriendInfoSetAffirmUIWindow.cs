/*
 * Confirmation dialog: Init sets the title, body and button text, picks the button sprite by type
 * (1 green, 2 blue, 3 red, any other value keeps the current sprite) and stores a callback.
 * OnClick runs the callback if one was given and then destroys the dialog; OnClickClose only
 * destroys it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TMPro;

public class FriendInfoSetAffirmUIWindow : MonoBehaviour
{
	public TextMeshProUGUI txt_Up;
	public Text txt_Desc;
	public TextMeshProUGUI txt_BtnDesc;
	public Image img_Btn;
	public Sprite spr_Blue;
	public Sprite spr_Green;
	public Sprite spr_Red;
	void Start()
	{

	}

	private Action __action;
	public void Init(string up, string desc, string btnDesc, int type, Action action)
	{
		txt_Up.text = up;
		txt_Desc.text = desc;
		txt_BtnDesc.text = btnDesc;
		switch (type)
		{
			// 绿色按钮
			case 1:
				img_Btn.sprite = spr_Green;
				break;
			// 蓝色按钮
			case 2:
				img_Btn.sprite = spr_Blue;
				break;
			// 红色按钮
			case 3:
				img_Btn.sprite = spr_Red;
				break;
		}
		__action = action;
	}
	public void OnClick()
	{
		__action?.Invoke();
		OnClickClose();
	}
	public void OnClickClose()
	{
		GameObject.Destroy(this.gameObject);
	}
}
