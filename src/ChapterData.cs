/*
 * Holds a chapter's number and the list of its levels, both set once by the constructor.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Informacje o rozdziale.
/// </summary>
public class ChapterData 
{
    public int ID { get; private set; }
    public List<LevelData> LevelDataList { get; private set; }

    public ChapterData(int ID, List<LevelData> levelDataList)
    {
        this.ID = ID;
        this.LevelDataList = levelDataList;
    }
}
