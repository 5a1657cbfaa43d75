/*
 * Fills and plays the kill banner. It sets the killer and victim icons, picks camp-coloured
 * background and kill sprites by the killer's camp type, shows the kill count text and starts the
 * "Kill_A" animation state. OnPlayComplete passes completion on to the owning KillAnimationLogic.
 */
using UnityEngine;
using UnityEngine.UI;
using Table;
using TMPro;

namespace War.UI
{
    public class KillAnimationUI : MonoBehaviour
    {
        /// <summary>
        /// This is the Resources path of the kill banner prefab.
        /// </summary>
        public const string RES_NAME = "UI/War/KillAnimation";
        public Sprite[] campBKSprites;
        public Sprite[] campKillSprites;
        public Image uiKillHeroIcon;
        public Image uiDeadHeroIcon;
        public Image uiKillHeroBK;
        public Image uiDeadHeroBK;
        public Image uiKillIcon;
        public TextMeshProUGUI uiText;
        public KillAnimationLogic ownerLogic;
        public string killPrefix;
        private Animator __animator;

        private void Awake()
        {
            // The Animator is cached in Awake, so PlayKillAnimation needs the object to have been
            // awake first.
            __animator = this.gameObject.GetComponent<Animator>();
        }

        public void PlayKillAnimation(int killCampType, string killHeroIcon, string deadHeroIcon, int xNum)
        {
            uiKillHeroIcon.sprite = GameUtils.GameTools.GetResource<Sprite>(killHeroIcon);
            uiDeadHeroIcon.sprite = GameUtils.GameTools.GetResource<Sprite>(deadHeroIcon);
            // Camp type 0 uses sprite index 0 for the killer and 1 for the victim. Any other value
            // swaps them, so the two backgrounds always differ.
            uiKillIcon.sprite = killCampType == 0 ? campKillSprites[0] : campKillSprites[1];
            uiKillHeroBK.sprite = killCampType == 0 ? campBKSprites[0] : campBKSprites[1];
            uiDeadHeroBK.sprite = killCampType == 0 ? campBKSprites[1] : campBKSprites[0];
            // The count is added straight after killPrefix. For example, an xNum of 3 puts "3"
            // after the prefix.
            uiText.text = killPrefix + xNum.ToString();
            __animator.Play("Kill_A");
        }

        public void OnPlayComplete()
        {
            // Nothing happens when there is no owner logic.
            if (ownerLogic != null)
                ownerLogic.PlayComplete();
        }
    }
}
