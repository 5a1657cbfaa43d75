/*
 * Bullet-adding skill logic with no behaviour beyond AddBulletLogic.
 */
using UnityEngine;

namespace War.SkillScript
{
	public class AddTargetRoleBulletLogic : AddBulletLogic 
	{

	}
}
