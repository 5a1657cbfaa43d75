/*
 * A skill variant of the select cell. Create copies the prefab and fills the rarity background,
 * level text and icon from the skill table row for the given group and level. Unlike the base, it
 * also calls clickHandler when the toggle turns off, so listeners hear both state changes. Awake
 * sets isEnable false after base setup.
 */
using System;

namespace WarSelectRole
{
    public class WarMatchOrDanSelectSkillItem : WarMatchOrDanSelectItem
    {
        public UnityEngine.UI.Image uiSkillBK;
        public UnityEngine.UI.Text uiLevel;

        public static WarMatchOrDanSelectSkillItem Create(WarMatchOrDanSelectSkillItem itemFactory, int index, int groupId, int level)
        {
            WarMatchOrDanSelectSkillItem item = UnityEngine.Object.Instantiate(itemFactory);
            item.FillSkillItem(index, groupId, level);
            return item;
        }

        protected override void Awake()
        {
            base.Awake();
            isEnable = false;
        }

        void FillSkillItem(int index, int groupId, int level)
        {
            Table.SkillTable skillTable = Table.GameTableManager.instance.GetTable<Table.SkillTable>();
            // Finds the skill row for the given group id and level, then reads its rarity and
            // icon.
            int configIndex = skillTable.GetSkillConfigIndexByGroupIdAndLevel(groupId, level);
            Table.SkillTable.Config skillConfig = skillTable.configs[configIndex];

            uiSkillBK.sprite = Home.HomeCommMethod.GetSkillRaitySprite(skillConfig.raity);
            uiLevel.text = level.ToString();
            // A null group lets each skill cell toggle on its own, outside any shared group.
            Fill(GameUtils.GameTools.GetResource<UnityEngine.Sprite>(skillConfig.icon), index, null);
        }

        protected override void OnChangedValueHandler(bool isChanged)
        {
            base.OnChangedValueHandler(isChanged);
            // The base already dispatches on turning on; this adds the turn-off case, with the
            // same isDispatchEvent gate.
            if (isDispatchEvent && !isChanged && clickHandler != null)
                clickHandler(index);
        }
    }
}
