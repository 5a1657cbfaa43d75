/*
 * Draws a two-sided gauge that follows a world point. OnFill maps a signed share to the fill
 * amount and to the needle rotation, from the local side's point of view. LateUpdate projects
 * attachPosition through the main camera into screen space and back into the UI camera's world
 * space each frame. A score label can be shown and set separately.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace War.UI
{
    public class WarFlowerUI : MonoBehaviour
    {
        public Image uiFill;
        public Transform uiZhizhen;
        public Vector3 attachPosition;

        private Camera __uiCamera;
        private Camera __mainCamera;
        private Transform __transform;

        public GameObject scoreObject;
        public TextMeshProUGUI score;

        private void Awake()
        {
            __uiCamera = GameRoot.instance.uiCamera;
            // Camera.main is cached once here, so a later change of main camera is not followed.
            __mainCamera = Camera.main;
            __transform = transform;
        }

        public void Reset()
        {
            // A fill of 0.5 with zero rotation is the balanced middle of the gauge.
            uiFill.fillAmount = 0.5f;
            uiZhizhen.rotation = Quaternion.Euler(0, 0, 0);
        }

        public void SetScoreActive(bool active)
        {
            scoreObject.SetActive(active);
        }

        public void SetScore(int score)
        {
            this.score.text = score.ToString();
        }

        public void OnFill(bool isSelf, float fillPercent)
        {
            // The share is negated for the other side, so the gauge always reads from the local
            // side.
            if (!isSelf)
                fillPercent = -fillPercent;
            // A share from -1 to 1 maps to a fill from 0 to 1. For example, self 0.4 gives a fill
            // of 0.7 and a needle at -72°, and the other side's 0.4 gives 0.3 and +72°.
            uiFill.fillAmount = 0.5f + fillPercent * 0.5f;
            uiZhizhen.rotation = Quaternion.Euler(0, 0, -fillPercent * 180f);
        }

        private void LateUpdate()
        {
            // The depth of the main camera's screen point becomes the distance in front of the UI
            // camera.
            __transform.position = __uiCamera.ScreenToWorldPoint(__mainCamera.WorldToScreenPoint(attachPosition));
        }
    }
}
