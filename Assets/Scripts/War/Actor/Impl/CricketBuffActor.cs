/*
 * Sizes the buff's bound effect to a skill terrain item's radius. When the model is created, it
 * looks up the terrain config keyed by the buff's second script value and sets the effect's x and
 * z scale to radius / 5, leaving y at 1.
 */
using UnityEngine;
using Common;
using GameUtils;
using Table;

namespace War
{
    namespace Actor
    {
        namespace Impl
        {
            public class CricketBuffActor : SimpleBuffActor
            {
                public CricketBuffActor(WarLogic mainLogic, BuffLogic bindBuffLogic) : base(mainLogic, bindBuffLogic)
                {

                }

                protected override void __OnModelCreate()
                {
                    base.__OnModelCreate();
                    var table = GameTableManager.instance.GetTable<SkillTerrainItemTable>();
                    var index = table.indexMap[__bindBuffLogic.config.scriptValues[1].nValue];
                    var terrainConfig = table.configs[index];
                    // For example, a radius of 10 gives a scale of 2 on x and z.
                    var scale = terrainConfig.radius.toRoundFloat() / 5f;
                    __bindEffctNode.SetScale(new Vector3(scale, 1, scale));
                }
            }
        }
    }
}
