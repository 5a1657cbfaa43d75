/*
 * Teleports players who stay inside a circle long enough. A player who can use the point gets a
 * waiting node and the translate buff, and the wait lasts as long as that buff's keepTime in the
 * buff table. Each Run first advances or cancels the waiting nodes, then enrolls new players. When
 * a role arrives, it is marked on every point whose circle contains its new position, so it cannot
 * be sent on again until it steps out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;
using War.Actor;
using War.GameMode.Config;

namespace War.GameMode
{
    /// <summary>
    /// 传送点：玩家站在点上持续传送buff的时间后被传送到目标点之一
    /// </summary>
    public class TranslatePoint
    {
        /// <summary>
        /// 正在传送的角色
        /// </summary>
        private class Node
        {
            public int roleIndex;
            public int buffIndex;
            public FFloat currentTime;
        }

        private TranslatePointConfig __config;
        private WarLogic __mainLogic;
        private Dictionary<int, TranslatePoint> __points;
        private int __buffConfigIndex;
        private FFloat __translateTime;
        private FFloat __radius;
        private ITranslatePointActor __actor;
        private List<Node> __translateNodes = new List<Node>();
        private List<int> __arrivedRoles = new List<int>();     //刚传送到本点的角色，离开前不再传送

        /// <param name="points">全部传送点（id 索引，构造后才填满）</param>
        public TranslatePoint(TranslatePointConfig config, WarLogic mainLogic, Dictionary<int, TranslatePoint> points, int translateActionBuffId)
        {
            __config = config;
            __mainLogic = mainLogic;
            // The dictionary is held by reference, so Translate sees every point it contains at
            // run time.
            __points = points;
            __radius = new FFloat(config.radius);
            Table.BuffTable buffTable = Table.GameTableManager.instance.GetTable<Table.BuffTable>();
            __buffConfigIndex = buffTable.indexMap[translateActionBuffId];
            // The wait before teleporting equals the buff's keep time, so the countdown and the
            // buff last the same length.
            __translateTime = buffTable.configs[__buffConfigIndex].keepTime;
            __actor = mainLogic.actorFactory.CreateTranslatePointActor(config.resUrl, config.position, config.radius);
        }

        private bool IsIn(WarRole role)
        {
            // This is an inclusive radius test against the point's center. The role's own radius
            // is not added.
            return new FFloat(Vector3.Distance(role.GetPosition(), __config.position)) <= __radius;
        }

        private bool CanUse(WarRole role)
        {
            if (role.isDead || !IsIn(role)) return false;
            // The point also refuses a role that has any state listed in forbidUseActions; a null
            // list forbids nothing.
            return __config.forbidUseActions == null || !Array.Exists(__config.forbidUseActions, action => role.roleStateManager.HasState(action));
        }

        public void Run(FFloat elapse)
        {
            List<WarRole> roles = __mainLogic.warRoles;
            // The loop walks backwards so RemoveAt leaves the remaining indices valid.
            for (int i = __translateNodes.Count - 1; i >= 0; --i)
            {
                Node node = __translateNodes[i];
                WarRole role = roles[node.roleIndex];
                // Leaving, dying or gaining a forbidden state cancels the wait and removes the
                // buff.
                if (!CanUse(role))
                {
                    __mainLogic.bufferManager.RemoveBuffer(node.buffIndex);
                    __translateNodes.RemoveAt(i);
                    continue;
                }
                // For example, with keepTime 3 and elapse 0.5, the teleport happens on the sixth
                // Run after enrolment.
                node.currentTime -= elapse;
                if (node.currentTime <= 0)
                {
                    // Unlike the cancel path, completion does not call RemoveBuffer.
                    __translateNodes.RemoveAt(i);
                    Translate(role);
                }
            }
            // A role is no longer barred once it is outside this circle.
            __arrivedRoles.RemoveAll(roleIndex => !IsIn(roles[roleIndex]));

            int count = __mainLogic.warPlayerIndices.Length;
            for (int i = 0; i < count; ++i)
            {
                WarPlayer player = __mainLogic.GetWarPlayerByIndex(i);
                // Only players enroll here. A player marked as just arrived, or one already
                // waiting, is skipped.
                if (!CanUse(player) || __arrivedRoles.Contains(player.index) || __translateNodes.Exists(node => node.roleIndex == player.index)) continue;
                Node node = new Node();
                node.roleIndex = player.index;
                node.currentTime = __translateTime;
                node.buffIndex = __mainLogic.bufferManager.AddBuffer(__buffConfigIndex, player.index, player.index);
                __translateNodes.Add(node);
            }
        }

        /// <summary>
        /// 传送到随机一个目标点
        /// </summary>
        private void Translate(WarRole role)
        {
            Vector3[] targets = __config.targetPositions;
            // Casting NextFloat(0, n) down gives an index from 0 to n-1, and Min keeps the index
            // at n-1 if the draw reaches n. For example, 3 targets and a draw of 2.7 give index 2.
            int index = Mathf.Min(targets.Length - 1, (int)__mainLogic.logicRandom.NextFloat(0, targets.Length));
            role.SetPosition(targets[index]);
            foreach (TranslatePoint point in __points.Values)
            {
                // Every point containing the target position is marked, this one included.
                if (point.IsIn(role)) point.__arrivedRoles.Add(role.index);
            }
        }
    }
}
