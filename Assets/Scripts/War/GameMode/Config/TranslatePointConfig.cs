/*
 * Serializable data for one teleport point: its radius and position, a resource path, target
 * positions, and action types it forbids.
 */
using System;

namespace War.GameMode.Config
{
	using Table;
    using UnityEngine;

    [Serializable]
    public class TranslatePointConfig
    {
        public int id;
        public ActionDisableTable.ActionType[] forbidUseActions;
        public float radius;
        public Vector3 position;
        public string resUrl;
        public Vector3[] targetPositions;
    }
}
