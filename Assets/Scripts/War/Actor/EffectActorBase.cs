/*
 * Declares contracts for war-scene effect objects: terrain items and traps receive an index on
 * start, then trigger and removal callbacks; a storm effect can be placed, moved or given an
 * integer state; and multi-hit skill actors record a used index.
 */
using UnityEngine;
using UnityEngine.Events;
using Framework.ResourceSystem;
using ExcelConfig;
using UnityEngine.UI;
using DG.Tweening;

namespace War.Actor
{
    public interface ITerrainItemActor
    {
        void OnStart(int attackorIndex);
        void OnTrigger();
        void OnRemove();
    }

    public interface ITrapActor
    {
        void OnStart(int trapIndex);
        void OnTriggerred();
        void OnBreak();
        void OnRemove();
    }

    public interface IThunderstorm
    {
        void SetPosition(Vector3 position);
        void MovePosition(Vector3 position);
        void SetState(int state);
    }

    public interface ISkillMulityHitActor
    {
        void SetUsedIndex(int index);
    }
}
