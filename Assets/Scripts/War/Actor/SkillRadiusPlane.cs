/*
 * Shows a skill range circle that follows a role. LoadRes clones a prefab from Resources and keeps
 * it hidden until Show(true). Run, called repeatedly, moves the circle onto the role only while it
 * is active and the role transform exists. SetRadius scales all three axes by radius times 0.2, so
 * radius 5 gives 1, and it must come after LoadRes because it does not check for a missing plane.
 */
using System;
using Utils;
using UnityEngine;

namespace War.Actor
{
    /// <summary>
    /// 技能范围圆形提示平面
    /// </summary>
    public class SkillRadiusPlane
    {

        private Transform __plane;
        private WarRole __mainRole;

        public SkillRadiusPlane(WarRole mainRole)
        {
            __mainRole = mainRole;
        }

        public void LoadRes(string url)
        {
            GameObject res = Resources.Load<GameObject>(url);
            res = UnityEngine.Object.Instantiate(res);
            __plane = res.transform;
            res.SetActive(false);
        }

        public void SetRadius(float radius)
        {
            float scale = radius * 0.2f;
            __plane.localScale = new Vector3(scale, scale, scale);
        }

        public void Show(bool isShow)
        {
            if(__plane != null)
                __plane.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// 跟随角色移动
        /// </summary>
        public void Run()
        {
            if(__plane != null && __plane.gameObject.activeSelf)
            {
                Transform roleTransform = __mainRole.roleActor.GetRoleTransform();
                if (roleTransform != null)
                    __plane.transform.position = roleTransform.position;
            }
        }

        public void Destroy()
        {
            if(__plane != null)
            {
                UnityEngine.Object.Destroy(__plane.gameObject);
                __plane = null;
            }
        }
    }
}
