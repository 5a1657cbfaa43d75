/*
 * A MonoBehaviour cloned from a Resources prefab and parented to a role transform with its local
 * coordinates kept. It holds a plane scaled by a radius and a zhizhen transform whose z scale and
 * y angle are set separately. Both radii are multiplied by 0.2, so a radius of 10 gives a scale of
 * 2.
 */
using UnityEngine;

namespace War.Actor.Impl
{
    public class SkillPlane : MonoBehaviour
    {
        public const string RES_NAME = "Others/SkillPlane";

        public Transform plane;
        public Transform zhizhen;

        public static SkillPlane LoadRes(Transform roleTransform)
        {
            SkillPlane plane = Resources.Load<SkillPlane>(RES_NAME);
            plane = Object.Instantiate(plane);
            plane.transform.SetParent(roleTransform,false);

            return plane;
        }

        public void Show(bool isShow)
        {
            gameObject.SetActive(isShow);
        }

        public void SetRadius(float radius)
        {
            float scale = radius * 0.2f;
            plane.localScale = new Vector3(scale, 1.0f, scale);
        }

        public void SetInnerRaidus(float radius)
        {
            float scale = radius * 0.2f;
            Vector3 s = zhizhen.localScale;
            s.z = scale;
            zhizhen.localScale = s;
        }

        /// <summary>
        /// Only the local y angle of zhizhen changes. A UI degree is negated, so 90 becomes -90;
        /// with isUIDegree false the value is used as given.
        /// </summary>
        public void SetDegree(float degree,bool isUIDegree = true)
        {
            Vector3 angle = zhizhen.localEulerAngles;
            angle.y = isUIDegree ? -degree : degree;
            zhizhen.localEulerAngles = angle;
        }

        public void Destroy()
        {
            Object.Destroy(gameObject);
        }
    }
}
