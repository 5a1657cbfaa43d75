/*
 * A single floating HP-change number. Create loads and instantiates the prefab under the main UI
 * hierarchy layer, records the owning manager and plays it. Play sets the text and colour from the
 * sign of hp and starts the crit or normal animator state. OnPlayComplete hands the object back to
 * the owner's pool, or destroys it when there is no owner.
 */
using UnityEngine;
using TMPro;
using War;
using War.Actor;

namespace War.UI
{
    public class RoleDamageUIShow : MonoBehaviour
    {
        /// <summary>
        /// State names are hashed once, so Play avoids string lookups on every call.
        /// </summary>
        private static readonly int NORMAL_SHOW_STATE_NAME = Animator.StringToHash("normal");
        private static readonly int CRIT_SHOW_STATE_NAME = Animator.StringToHash("crit");
        public const string ROLE_DAMAGE_UI_RES = "UI/War/RoleDamageUI";
        public Color addHPFontColor;
        public Color subHPFontColor;
        public TextMeshProUGUI uiTextShow;
        public GameObject uiResbound;

        private DamageShowManager __owner;
        private Animator __animator;

        public static void Create(DamageShowManager manager, Vector3 position, int hp, bool isCrit, bool isResbound)
        {
            RoleDamageUIShow prefab = Resources.Load<RoleDamageUIShow>(ROLE_DAMAGE_UI_RES);
            RoleDamageUIShow ui = GameObject.Instantiate<RoleDamageUIShow>(prefab);
            ui.transform.SetParent(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.Main_Hierarchy), false);
            ui.transform.position = position;
            ui.__owner = manager;
            ui.Play(hp, isCrit, isResbound);
        }

        private void Awake()
        {
            // Awake runs during Instantiate, so the Animator is cached before Create's first Play
            // call.
            __animator = gameObject.GetComponent<Animator>();
        }

        public void Play(int hp, bool isCrit, bool isResbound)
        {
            // Positive values get the add-HP colour and a leading "+", so 25 shows "+25". Negative
            // values print their own minus sign, so -25 shows "-25".
            uiTextShow.color = hp > 0 ? addHPFontColor : subHPFontColor;
            uiTextShow.text = hp > 0 ? "+" + hp.ToString() : hp.ToString();
            // The rebound marker is set on every play, so a reused widget never keeps the previous
            // state.
            uiResbound.SetActive(isResbound);
            __animator.Play(isCrit ? CRIT_SHOW_STATE_NAME : NORMAL_SHOW_STATE_NAME);
        }

        public void OnPlayComplete()
        {
            // Instances created without a manager are destroyed instead of pooled.
            if (__owner != null)
                __owner.FreeNode(this);
            else
                Destroy(gameObject);
        }
    }
}
