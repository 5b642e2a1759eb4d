/*
 * The order of the sectors. Sectors 01 to 06 are builds 21 to 26 and sectors 07 to 19 are builds
 * 8 to 20 (LevelTitle names them so). A sector's scene id is its place in that order counted from
 * PlayerInfo.firstLevelBuildIndex: sector 01 has id 8 and sector 19 id 26, so the sector number is
 * id - 7. Scenes that are no sector keep their build index as id.
 */
using System;
using UnityEngine;

public class LevelsList
{
    private static LevelsList instance;
    private const int mainMenuBuildIndex = 2;
    private readonly int[] sectorBuildIndices = { 21, 22, 23, 24, 25, 26, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20 };

    public static LevelsList Instance
    {
        get
        {
            instance = instance ?? new LevelsList();
            return instance;
        }
    }

    // Scene id of the last sector.
    public int lastLevelIndex
    {
        get { return PlayerInfo.firstLevelBuildIndex + sectorBuildIndices.Length - 1; }
    }

    public int GetSceneID(int buildIndex)
    {
        int place = Array.IndexOf(sectorBuildIndices, buildIndex);
        return place < 0 ? buildIndex : PlayerInfo.firstLevelBuildIndex + place;
    }

    // Build index of the sector that follows; after the last sector, the main menu.
    public int NextSceneBuildIndex(int buildIndex)
    {
        int place = Array.IndexOf(sectorBuildIndices, buildIndex) + 1;
        if (place > 0 && place < sectorBuildIndices.Length)
        {
            return sectorBuildIndices[place];
        }
        return mainMenuBuildIndex;
    }
}
