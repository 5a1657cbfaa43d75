/*
 * Overhead health bar for one role. BindRole builds the bar once from a prefab, attaches it above
 * the role's transform at roleHeight, and caches its child widgets. Later calls only swap the
 * style sprite and refresh level and health, so one controller can be rebound. The boss, flag and
 * score setters and the level and health updates all use the cached widgets, so BindRole must run
 * first. Destroy removes the object, so the next BindRole builds it again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace War.UI
{
    /// <summary>
    /// 角色头顶的血条：自己、队友、敌人三种样式，显示血量、等级和Boss、旗子、得分标记
    /// </summary>
    public class WarRoleHPController
    {
        public const string RES_PATH = "UI/War/RoleHP";
        public static readonly string[] HP_SPRITES = { "UI/War/HPSelf", "UI/War/HPTeam", "UI/War/HPEnemy" };

        WarRole __bindRole;
        WorldUI __hpUI;
        Image __hpFill;
        Text __level;
        GameObject __boss;
        Image __flag;
        Text __score;

        /// <param name="type">0 自己，1 队友，2 敌人或观战</param>
        public void BindRole(WarRole role, int type)
        {
            __bindRole = role;
            // The UI is built only on the first bind. The role's actor must exist at that point,
            // because its transform is the anchor.
            if (__hpUI == null)
            {
                GameObject hpGo = Object.Instantiate(Resources.Load<GameObject>(RES_PATH));
                hpGo.name = "RoleHP" + role.index;
                hpGo.transform.SetParent(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.Main_Hierarchy), false);
                __hpUI = hpGo.AddComponent<WorldUI>();
                __hpUI.attachTransform = role.roleActor.GetRoleTransform();
                __hpUI.offset = new Vector3(0, role.roleHeight, 0);
                __hpFill = hpGo.transform.Find("HP").GetComponent<Image>();
                __level = hpGo.transform.Find("Level").GetComponent<Text>();
                __boss = hpGo.transform.Find("Boss").gameObject;
                __flag = hpGo.transform.Find("Flag").GetComponent<Image>();
                __score = hpGo.transform.Find("Score").GetComponent<Text>();
                // Every mark starts hidden.
                SetBossActive(false);
                SetFlagActive(false, false, false);
                SetScoreActive(false);
            }
            // type picks the style: 0 self, 1 teammate, 2 enemy. Any other value is outside
            // HP_SPRITES and throws.
            __hpFill.sprite = GameUtils.GameTools.GetResource<Sprite>(HP_SPRITES[type]);
            OnPlayerLevelChanged();
            OnHPChanged(role.hp, role.hp);
        }

        public void Show(bool isShow)
        {
            if (__hpUI != null)
                __hpUI.gameObject.SetActive(isShow);
        }

        public void SetBossActive(bool active)
        {
            __boss.SetActive(active);
        }

        public void SetFlagActive(bool active, bool isSelf, bool isTook)
        {
            __flag.gameObject.SetActive(active);
            if (active)
                __flag.sprite = GameUtils.GameTools.GetResource<Sprite>("UI/War/Flag" + (isSelf ? "Self" : "Enemy") + (isTook ? "Took" : "Taking"));
        }

        public void SetScoreActive(bool active)
        {
            __score.gameObject.SetActive(active);
        }

        public void SetScore(int score)
        {
            __score.text = score.ToString();
        }

        public void OnPlayerLevelChanged()
        {
            __level.text = __bindRole.level.ToString();
        }

        public void OnHPChanged(int sourceHP, int hp)
        {
            // Fill is health over maxHP, e.g. 30 of 120 gives 0.25. A maxHP of 0 shows an empty
            // bar.
            __hpFill.fillAmount = __bindRole.maxHP > 0 ? (float)hp / __bindRole.maxHP : 0;
        }

        public void Destroy()
        {
            if (__hpUI != null)
                Object.Destroy(__hpUI.gameObject);
            __hpUI = null;
        }
    }
}
