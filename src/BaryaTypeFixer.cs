/*
 * Rewrites terrain type values across the whole map in two passes over every tile. Both passes
 * read theme, decoration and type through _facade.Render and write with DrawType. FixTypes runs
 * first and lowers type 2, 3 and 4 by one on theme-2 tiles whose decoration is not 4.
 * AddWetUnderTemperateTrees then draws type 4 on theme-2 tiles that have decoration 2 and type 3
 * or above. Both passes log how many tiles they touched.
 */
using System;
using UnityEngine;
using Fennelia.Cartography.Rendering;

namespace SongsOfConquest.LevelEditor
{
	public class BaryaTypeFixer
	{
		private readonly ILevelEditorFacade _facade;
		private byte[] _variations;

        public BaryaTypeFixer(ILevelEditorFacade facade)
        {
            this._facade = facade;
        }

        public void Run()
		{
			FixTypes();
			AddWetUnderTemperateTrees();
		}

		private void FixTypes()
		{
			var totalChanged = 0;
			Vector2Int mapSize = _facade.Serialization.GetMap().Metadata.Size;
            for (int x = 0; x < mapSize.x; x++)
            {
                for (int y = 0; y < mapSize.y; y++)
                {
                    Vector2Int point = new Vector2Int(x, y);
					byte terrain = _facade.Render.GetThemeAt(point);
					byte decoration = _facade.Render.GetDecorationAt(point);
					byte type = _facade.Render.GetTypeAt(point);

					// Each tile is visited once per pass, so a type 4 becomes 3 and is not lowered
					// again in the same run. Types outside 2 to 4 are left as they are.
					if (terrain == 2)
					{
						bool shouldChange = false;

						//We don't change the types of those that are trees (we might want to do other stuff with these)
						if (decoration == 4)
						{
							shouldChange = false;
						}
						else
						{
							shouldChange = true;
						}

						if(shouldChange)
						{
							if (type == 2)
							{
								_facade.Render.DrawType(point, 1, 1);
								totalChanged++;
							}
							else if (type == 3)
							{
								_facade.Render.DrawType(point, 2, 1);
								totalChanged++;
							}
							else if (type == 4)
							{
								_facade.Render.DrawType(point, 3, 1);
								totalChanged++;
							}
						}
					}
                }
            }
			// The total printed is the map's full tile count, not the number of theme-2 tiles.
			Debug.Log($"Barya type fixer fixed {totalChanged} tiles out of {mapSize.x * mapSize.y}");
		}

		private void AddWetUnderTemperateTrees()
		{
			int totalUpdated = 0;

			Vector2Int mapSize = _facade.Serialization.GetMap().Metadata.Size;
			for (int x = 0; x < mapSize.x; x++)
			{
				for (int y = 0; y < mapSize.y; y++)
				{
					Vector2Int point = new Vector2Int(x, y);
					byte terrain = _facade.Render.GetThemeAt(point);
					byte decoration = _facade.Render.GetDecorationAt(point);
					byte type = _facade.Render.GetTypeAt(point);
					if(terrain == 2 && type >= 3 && decoration == 2) {
						_facade.Render.DrawType(point, 4, UnityEngine.Random.Range(2, 3));
                        totalUpdated++;
                    }
				}
			}

            Debug.Log($"Barya type fixer added {totalUpdated} wet tiles under trees");
        }
    }
}
