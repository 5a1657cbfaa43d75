/*
 * Abstract base of skill objects such as bullets, terrain items and traps, holding the source
 * camp, source role, config index, position and the list node whose Value serves as the object's
 * index.
 */
using System.Collections.Generic;
using PBMessage;
using UnityEngine;
using War.Actor;
using Utils;
using Table;

namespace War.AttackorScript
{
    public abstract class SkillAttackor
    {
        public int sourceCamp { get; private set; }
        public int sourceRoleIndex
        {
            get;
            private set;
        }
        protected int __configIndex;
        protected WarLogic __warLogic;
        public Vector3 position;
        public LinkedListNode<int> nodeData;

        public SkillAttackor(int configIndex, int camp, int roleIndex)
        {
            __configIndex = configIndex;
            sourceCamp = camp;
            sourceRoleIndex = roleIndex;
            // Requires the current game state to be a GameWarSystem; any other state makes the
            // cast null, and this line then throws.
            __warLogic = (GameRoot.instance.currentGameState as GameWarSystem).mainLogic;
        }

        public abstract void OnStart();

        public abstract void OnRemove();

        public abstract void Run(Utils.FFloat elapse);
    }
}
