/*
 * Draws a stretched plane between the buff's source role and its target role for as long as the
 * buff's model exists. On model creation it splits the config string on '|', instantiates the
 * prefab named by the first part, and attaches the plane to a child named "F_" plus the second
 * part on each role. On model destruction it destroys that instance.
 */
using UnityEngine;
using Common;
using GameUtils;
using War.Actor;
using Utils;

namespace War
{
    namespace Actor
    {
        namespace Impl
        {
            public class CowwebBuffActor : SimpleBuffActor
			{
	           
				AutoScaleUVPlane __cowwebPlane;
				public CowwebBuffActor(WarLogic mainLogic, BuffLogic bindBuffLogic) : base(mainLogic, bindBuffLogic)
				{
					
				}

				protected override void __OnModelCreate()
				{
					base.__OnModelCreate();
					
					// parames[0] is the resource path and parames[1] is the child-name suffix
					// looked up on both roles, so the string needs at least two parts.
					var parames = __bindBuffLogic.config.stringValue.Split('|');
					var goTemp = GameTools.GetResource<GameObject>(parames[0]);
					goTemp = Object.Instantiate<GameObject>(goTemp);
					__cowwebPlane = goTemp.GetComponent<AutoScaleUVPlane>();
					// The prefab may already carry AutoScaleUVPlane; the component is added only
					// when it is missing.
					if (__cowwebPlane == null)
						__cowwebPlane = goTemp.AddComponent<AutoScaleUVPlane>();
					var role1 = __mainLogic.warRoles[__bindBuffLogic.sourceRoleIndex].roleActor;
					var role2 = __mainLogic.warRoles[__bindBuffLogic.roleIndex].roleActor;
					__cowwebPlane.SetAutoAttach(EngineTools.FindGameObjectByName(role1.GetRoleTransform().gameObject, "F_" + parames[1]).transform, EngineTools.FindGameObjectByName(role2.GetRoleTransform().gameObject, "F_" + parames[1]).transform);   
					
				}

				protected override void __OnModelDestroy()
				{
					base.__OnModelDestroy();
					
					if (__cowwebPlane != null)
					{
						Object.Destroy(__cowwebPlane.gameObject);
						__cowwebPlane = null;
					}
				}

			}
        }
    }
}
