/*
 * Sets the CanvasScaler's match mode once at Start by comparing the screen's aspect ratio with the
 * 1136×640 design aspect.
 */
using UnityEngine;
using UnityEngine.UI;
//屏幕大小自适应调整脚本
public class UIScreenCanvasAdjustor : MonoBehaviour
{
    public float standard_width = 1136f;//按照iphone5来设计，1136*640是5尺寸
    public float standard_height = 640f;

    private float device_width = 0f;
    private float device_height = 0f;

    private float standard_aspect = 0f;
    private float device_aspect = 0f;
    private float adjustor = 0f;

    void Start()
    {
        __Adjust();
    }

    void Update()
    {
    }

    void __Adjust()
    {
        device_width = Screen.width;
        device_height = Screen.height;

        standard_aspect = standard_width / standard_height;
        device_aspect = device_width / device_height;

        adjustor = standard_aspect / device_aspect;

        CanvasScaler _CanvasScaleRef = transform.GetComponent<CanvasScaler>();

        _CanvasScaleRef.matchWidthOrHeight = adjustor;

        // An adjustor above 1 means the screen is narrower than the design; for example, 4:3 gives
        // 1.775 / 1.333 ≈ 1.33, so the scaler matches width (0). Equal or wider screens match
        // height (1).
        if (adjustor > 1)
        {
            _CanvasScaleRef.matchWidthOrHeight = 0;
        }
        else
        {
            _CanvasScaleRef.matchWidthOrHeight = 1;
        }
    }
}
