/*
 * Fills a town area: blueprint 101 goes at Center when free, then edge buildings rolled from
 * MinMax(8, 15) and pickups from MinMax(45, 70), all on the first MoveNext.
 */
using System.Collections;
using Fennelia.Utilities;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Map;
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
    public class RandomMapGeneratorTownArea : AbstractRandomMapGeneratorArea
    {
        public RandomMapGeneratorTownArea(int tileRadius)
        {
            RadiusInTiles = tileRadius;
        }

        public override IEnumerator PlaceObjects(IMapEntityLevelEditorFacade levelEditorFacade, RandomMapGeneratorMapCache mapCache, MapFormat mapFormat)
        {
            // The edge and pickup passes run afterwards whether or not the centre entity fits.
            ILevelEditorMapEntity toPlace = levelEditorFacade.Create(new MapEntityFormat((byte)Center.x, (byte)Center.y, 101, null));

            if (mapCache.CanAdd(toPlace))
            {
                mapFormat.Contents.MapEntities.Add(toPlace.Format);
                mapCache.Add(toPlace);
            }

            PlaceRandomBuildingsAroundTheEdges(levelEditorFacade, mapCache, mapFormat, new MinMax(8, 15));
            PlaceRandomPickups(levelEditorFacade, mapCache, mapFormat, new MinMax(45, 70));

            yield return null;
        }
    }
}
