/*
 * Starts three one-second DOTween tweens on the image at once when the object starts: fading its
 * alpha to zero, moving it 300 units right, and resizing it to 50 by 50.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TestDOTew : MonoBehaviour
{
    /// <summary>
    /// 显示的图像
    /// </summary>
    public Image image;

    void Start()
    {
        Sequence seq = DOTween.Sequence();

        //设置渐变（透明度）
        //参数：目标，最终效果，持续时间。
        Color rawColor = image.color;
        image.DOBlendableColor(new Color(rawColor.r, rawColor.g, rawColor.b, 0), 1);
        
        //向右的位移
        image.transform.DOBlendableLocalMoveBy(new Vector3(300, 0, 0), 1);

        //改变大小
        image.rectTransform.DOSizeDelta(new Vector2(50, 50), 1);
    }

    void Update()
    {
    }
}
