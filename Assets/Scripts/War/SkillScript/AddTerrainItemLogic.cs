/*
 * A skill that places one terrain item at the position of each skill target when the skill
 * resolves.
 */
using UnityEngine;

namespace War.SkillScript
{
	public class AddTerrainItemLogic : SkillScriptLogic 
	{
		private int __terrainItemConfigIndex;
		public override void OnBind (WarLogic mainLogic, int roleIndex, int bagIndex)
		{
			base.OnBind (mainLogic, roleIndex, bagIndex);
			Table.SkillTerrainItemTable itemTable = Table.GameTableManager.instance.GetTable<Table.SkillTerrainItemTable>();
			// value0 of the skill config holds the terrain item id, which is turned into a table
			// index at bind time.
			__terrainItemConfigIndex = itemTable.indexMap[__skillConfig.value0];
		}
			
		protected override void OnSkillResult ()
		{
			base.OnSkillResult ();
			AttackorScript.SkillTerrainItemAttackor attackor;
			int i = 0;
			int count = __skillTargets.Count;
			for (; i < count; i++)
			{
				// Each item takes the bound role's camp and index as its source; no targets means
				// no items.
				attackor = __mainLogic.skillManager.CreateSkillTerrainAttackor(__terrainItemConfigIndex, __bindRole.camp, __roleIndex);
				if (attackor != null)
				{
					attackor.position = __mainLogic.warRoles[__skillTargets[i].index].GetPosition();
					__mainLogic.skillManager.AddSkillNode(attackor);
				}
			}
		}
	}
}
