/*
 * Lists arena layouts, always starting with one default ArenaLevelData at construction.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class LevelsData
{
    /* Variables */
    public List<ArenaLevelData> arenaLevelsData;
    /* Constructor */
    public LevelsData()
    {
        arenaLevelsData = new List<ArenaLevelData>
        {
            new ArenaLevelData()
        };
    }
}
