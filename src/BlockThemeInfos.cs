/*
 * Supplies block prefabs by theme, orientation and length, and gives each stage a theme. Init must
 * run first: it indexes the inspector list by theme and creates five empty per-level stage maps.
 * GetBlockTheme draws a random theme the first time a level and stage are requested, then returns
 * that same theme afterwards.
 */
using System.Collections.Generic;
using Qualetro;
using UnityEngine;

public class BlockThemeInfos : MonoBehaviour
{
    [System.Serializable]
    private class ThemeInfo
    {
        public BlockTheme					themeType = BlockTheme.none;
        public GameObject					h2;
        public GameObject					h3;
        public GameObject					v2;
        public GameObject					v3;
    }
	
    [SerializeField]
    private List<ThemeInfo>                 themeInfoList;
    
    private Dictionary<BlockTheme, ThemeInfo> themeInfos;    
    private List<Dictionary<int, BlockTheme>> stageThemeInfos;

    public void Init()
    {
        themeInfos = new Dictionary<BlockTheme, ThemeInfo>();
        for(int i = 0; i < this.themeInfoList.Count; i++)
        {
            // Dictionary.Add throws on a repeated themeType, so each theme may appear only once in
            // the list.
            this.themeInfos.Add(this.themeInfoList[i].themeType, this.themeInfoList[i]);
        }

        this.stageThemeInfos = new List<Dictionary<int, BlockTheme>>();
        // One map per level, so (int)_level in GetBlockTheme must fall in 0 to 4.
        for(int i = 0; i < 5; i++)
        {
            this.stageThemeInfos.Add(new Dictionary<int, BlockTheme>());
        }
    }

    public GameObject GetBlockPrefab(BlockTheme _themeType, BlockOrientation.Orientation _orientation, int _length)
    {
        GameObject prefab = null;

        if(_orientation == BlockOrientation.Orientation.Horizontal)
        {
            if(_length == 2)
            {
                // A theme missing from the list throws KeyNotFoundException from the dictionary
                // indexer.
                prefab = themeInfos[_themeType].h2;
            }
            else
            {
                // Any length other than 2 gets the length-3 prefab; e.g. length 4 uses h3.
                prefab = themeInfos[_themeType].h3;
            }
        }
        else
        {
            if(_length == 2)
            {
                prefab = themeInfos[_themeType].v2;
            }
            else
            {
                prefab = themeInfos[_themeType].v3;
            }
        }

        return prefab;
    }



    public BlockTheme GetBlockTheme(Level _level, int _stageID)
    {
        BlockTheme blockTheme = BlockTheme.none;

        if(stageThemeInfos[(int)_level].ContainsKey(_stageID))
        {
            blockTheme = stageThemeInfos[(int)_level][_stageID];
        }
        else
        {
            // The int overload of Random.Range excludes its upper bound, so only theme values 0, 1
            // and 2 are drawn.
            blockTheme = (BlockTheme)Random.Range(0, 3);
            stageThemeInfos[(int)_level].Add(_stageID, blockTheme);
        }

        return blockTheme;
    }
}
