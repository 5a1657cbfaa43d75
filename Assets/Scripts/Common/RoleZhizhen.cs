/*
 * Each LateUpdate tilts the marker 90° on x and sets its y angle from the role's currentRotate via
 * toRoundFloat. Without a role the marker stays as it is.
 */
using UnityEngine;

namespace Common
{
    /// <summary>
    /// 自己角色脚下的指向标，指向角色朝向
    /// </summary>
    public class RoleZhizhen : MonoBehaviour
    {
        public War.WarRole warRole;

        private void LateUpdate()
        {
            if (warRole != null) transform.localEulerAngles = new Vector3(90, warRole.currentRotate.toRoundFloat(), 0);
        }
    }
}
