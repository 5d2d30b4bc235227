/*
 * Fills a settlement area. A random settlement goes at Center if its tiles are free, followed by
 * edge buildings rolled from MinMax(3, 10) and pickups rolled from MinMax(20, 35).
 */
using System.Collections;
using Fennelia.Utilities;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Map;
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
    public class RandomMapGeneratorSettlementArea : AbstractRandomMapGeneratorArea
    {
        public RandomMapGeneratorSettlementArea(int tileRadius)
        {
            RadiusInTiles = tileRadius;
        }

        /// <summary>
        /// As an iterator, nothing runs until the first MoveNext, which does all the placement
        /// before the single yield.
        /// </summary>
        public override IEnumerator PlaceObjects(IMapEntityLevelEditorFacade levelEditorFacade, RandomMapGeneratorMapCache mapCache, MapFormat mapFormat)
        {
            // If the centre is blocked, no settlement is placed, but the edge and pickup passes
            // still run.
            ILevelEditorMapEntity toPlace = levelEditorFacade.Create(new MapEntityFormat((byte)Center.x, (byte)Center.y, (ushort)GetRandomSettlement(), null));

            if (mapCache.CanAdd(toPlace))
            {
                mapFormat.Contents.MapEntities.Add(toPlace.Format);
                mapCache.Add(toPlace);
            }
            
            PlaceRandomBuildingsAroundTheEdges(levelEditorFacade, mapCache, mapFormat, new MinMax(3, 10));
            PlaceRandomPickups(levelEditorFacade, mapCache, mapFormat, new MinMax(20, 35));
        
            yield return null;
        }

        /// <summary>
        /// One roll picks the tier by quarters, and a second roll picks forest or desert at even
        /// odds. For example, 0.6 gives tier 3, and a second roll of 0.3 gives the desert variant.
        /// </summary>
        private AdventureMapEntities GetRandomSettlement()
        {
            float settlementType = Random.value;
            bool isForested = Random.value > 0.5f;

            if (settlementType > 0.75f)
            {
                return isForested ? AdventureMapEntities.ExperienceSettlementForest4 : AdventureMapEntities.ExperienceSettlementDesert4;
            }
            
            if (settlementType > 0.5f)
            {
                return isForested ? AdventureMapEntities.ExperienceSettlementForest3 : AdventureMapEntities.ExperienceSettlementDesert3;
            }
            
            if (settlementType > 0.25f)
            {
                return isForested ? AdventureMapEntities.ExperienceSettlementForest2 : AdventureMapEntities.ExperienceSettlementDesert2;
            }

            return isForested ? AdventureMapEntities.ExperienceSettlementForest1 : AdventureMapEntities.ExperienceSettlementDesert1;
        }
    }
}
