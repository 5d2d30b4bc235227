/*
 * Fills a treasure area with pickups only, a count rolled from MinMax(30, 50), placed anywhere
 * among the area's tiles.
 */
using System.Collections;
using Fennelia.Utilities;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.LevelEditor
{
    public class RandomMapGeneratorTreasureArea : AbstractRandomMapGeneratorArea
    {
        public RandomMapGeneratorTreasureArea(int tileRadius)
        {
            RadiusInTiles = tileRadius;
        }
        
        public override IEnumerator PlaceObjects(IMapEntityLevelEditorFacade levelEditorFacade, RandomMapGeneratorMapCache mapCache, MapFormat mapFormat)
        {
            PlaceRandomPickups(levelEditorFacade, mapCache, mapFormat, new MinMax(30, 50));
            yield return null;
        }
    }
}
