/*
 * Pools the floating numbers shown when a role's HP changes. Show maps the role's position from
 * the main camera's screen into UI-camera world space, then reuses the last freed widget or
 * creates a new one bound to this manager. Each widget returns itself through FreeNode when its
 * play completes. Clear destroys only pooled, inactive widgets; widgets still playing are not held
 * here.
 */
using System.Collections.Generic;
using UnityEngine;
using War.Actor;
using GameUtils;

namespace War.UI
{
    public class DamageShowManager
    {
        private GameObject __damageUIShowRes;
        private List<GameObject> __currentNodePool;

        public DamageShowManager()
        {
            __currentNodePool = new List<GameObject>();
        }
        public void Show(IRoleActor roleActor, int hp, bool isCrit, bool isResbound = false)
        {
            // A zero change is never shown, so callers can pass any delta.
            if (hp == 0)
                return;
            Vector3 position = Camera.main.WorldToScreenPoint(roleActor.GetPosition());
            // The UI-camera point is shifted by (1, 2, 0) in UI-camera world units, so the number
            // sits off the role's anchor point.
            position = GameRoot.instance.uiCamera.ScreenToWorldPoint(position) + new Vector3(1, 2, 0f);
            if (__currentNodePool.Count > 0)
            {
                // The pool is used as a stack: the most recently freed widget is reused first.
                RoleDamageUIShow node = __currentNodePool[__currentNodePool.Count - 1].GetComponent<RoleDamageUIShow>();
                __currentNodePool.RemoveAt(__currentNodePool.Count - 1);
                node.gameObject.SetActive(true);
                node.transform.position = position;
                node.Play(hp, isCrit, isResbound);
            }
            else
                RoleDamageUIShow.Create(this, position, hp, isCrit, isResbound);
        }
        public void FreeNode(RoleDamageUIShow node)
        {
            node.gameObject.SetActive(false);
            __currentNodePool.Add(node.gameObject);
        }
        public void Clear()
        {
            int li, leni = __currentNodePool.Count;
            for (li = 0; li < leni; ++li)
                GameObject.Destroy(__currentNodePool[li]);
            __currentNodePool.Clear();
        }
    }
}
