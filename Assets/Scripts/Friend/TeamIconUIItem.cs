/*
 * Init keeps an id and two callbacks. A click calls onSelect with the id and then onClose, so the
 * selection is applied before the chooser closes. Both callbacks must be non-null, since calling a
 * null delegate throws NullReferenceException.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 战队图标选择格: 点击选中该图标并关闭选择窗
/// </summary>
public class TeamIconUIItem : MonoBehaviour
{
    public Image img_Icon;
    private string __id;
    private Action<string> __onSelect;
    private Action __onClose;

    public void Init(string id, string spritePath, Action<string> onSelect, Action onClose)
    {
        __id = id;
        __onSelect = onSelect;
        __onClose = onClose;
        img_Icon.sprite = Resources.Load<Sprite>(spritePath);
    }

    public void OnClick()
    {
        __onSelect(__id);
        __onClose();
    }
}
