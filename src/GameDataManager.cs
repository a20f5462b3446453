/*
 * Builds the fixed table of chapters and levels and rates a saved level result. ReadData fills a
 * flat LevelDataList used for lookups by ID, plus a ChapterDataList whose chapters hold the same
 * LevelData instances. GetRankingBall looks up a result's level in the flat list and compares its
 * score percentage against that level's thresholds.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq.Expressions;

public class GameDataManager
{
    public enum RankingBall { Gold, Silver, Bronze, Unranked }

    public List<ChapterData> ChapterDataList { get; private set; }
    public List<LevelData> LevelDataList { get; private set; }

    public bool ReadData()
    {
        ChapterDataList = new List<ChapterData>();
        LevelDataList = new List<LevelData>();
        ChapterData chapterData;
        LevelData levelData;
        // Collects the current chapter's levels. It is replaced with a new list at the start of
        // each chapter, so chapters do not share one list.
        List<LevelData> levelDataList = new List<LevelData>();

        // rozdzial 1
        levelData = new LevelData(101, 90, 65, 30);
        levelData.Music = "Laboratorium";
        // Each level is added to both the flat list and the chapter list.
        LevelDataList.Add(levelData);levelDataList.Add(levelData);
        
        levelData = new LevelData(102, 90, 65, 30);
        levelData.Music = "Laboratorium";
        LevelDataList.Add(levelData);levelDataList.Add(levelData);
        
        levelData = new LevelData(103, 90, 65, 30);
        levelData.Music = "Laboratorium";
        LevelDataList.Add(levelData);levelDataList.Add(levelData);
        
        levelData = new LevelData(104, 90, 65, 30);
        levelData.Music = "Laboratorium";
        LevelDataList.Add(levelData);levelDataList.Add(levelData);
        
        levelData = new LevelData(105, 90, 65, 30);
        levelData.Music = "Laboratorium";
        LevelDataList.Add(levelData);levelDataList.Add(levelData);
        
        levelData = new LevelData(106, 90, 65, 30);
        levelData.Music = "Laboratorium";
        LevelDataList.Add(levelData);levelDataList.Add(levelData);
        
        levelData = new LevelData(107, 90, 65, 30);
        levelData.Music = "Laboratorium";
        LevelDataList.Add(levelData);levelDataList.Add(levelData);
        
        levelData = new LevelData(108, 90, 65, 30);
        levelData.Music = "Laboratorium";
        LevelDataList.Add(levelData);levelDataList.Add(levelData);
        
        // Chapter 1 holds levels 101 to 108, and chapter 2 follows with levels 109 to 117.
        chapterData = new ChapterData(1, levelDataList);
        ChapterDataList.Add(chapterData);
        
        // rozdzial 2
        levelDataList = new List<LevelData>();
        
        levelData = new LevelData(109, 90, 65, 30);
        levelData.Music = "DeepSea";
        LevelDataList.Add(levelData); levelDataList.Add(levelData);
        
        levelData = new LevelData(110, 90, 65, 30);
        levelData.Music = "DeepSea";
        LevelDataList.Add(levelData); levelDataList.Add(levelData);
        
        levelData = new LevelData(111, 90, 65, 30);
        levelData.Music = "DeepSea";
        LevelDataList.Add(levelData); levelDataList.Add(levelData);
        
        levelData = new LevelData(112, 90, 65, 30);
        levelData.Music = "DeepSea";
        LevelDataList.Add(levelData); levelDataList.Add(levelData);
        
        levelData = new LevelData(113, 90, 65, 30);
        levelData.Music = "DeepSea";
        LevelDataList.Add(levelData); levelDataList.Add(levelData);
        
        levelData = new LevelData(114, 90, 65, 30);
        levelData.Music = "DeepSea";
        LevelDataList.Add(levelData); levelDataList.Add(levelData);
        
        levelData = new LevelData(115, 90, 65, 30);
        levelData.Music = "DeepSea";
        LevelDataList.Add(levelData); levelDataList.Add(levelData);
        
        levelData = new LevelData(116, 90, 65, 30);
        levelData.Music = "DeepSea";
        LevelDataList.Add(levelData); levelDataList.Add(levelData);
        
        levelData = new LevelData(117, 90, 65, 30);
        levelData.Music = "DeepSea";
        LevelDataList.Add(levelData); levelDataList.Add(levelData);
        
        chapterData = new ChapterData(2, levelDataList);
        ChapterDataList.Add(chapterData);
        
        // rozdzial JNGL
        levelDataList = new List<LevelData>();
        
        // These two levels use lower thresholds: 80, 50 and 15 percent for gold, silver and
        // bronze, instead of 90, 65 and 30.
        levelData = new LevelData(901, 80, 50, 15);
        levelData.Music = "JNGL";
        LevelDataList.Add(levelData);levelDataList.Add(levelData);
        
        levelData = new LevelData(902, 80, 50, 15);
        levelData.Music = "JNGL";
        LevelDataList.Add(levelData);levelDataList.Add(levelData);

        chapterData = new ChapterData(900, levelDataList);
        ChapterDataList.Add(chapterData);

        // Always returns true, since the data is built in code and nothing here reports failure.
        return true;
    }

    public RankingBall GetRankingBall(UserDataManager.UserData userData)
    {
        if (userData == null)
        {
            return RankingBall.Unranked;
        }

        // A LevelID not found in LevelDataList falls through to Unranked.
        LevelData levelData = LevelDataList.Find(level => level.ID == userData.LevelID);

        if(levelData != null)
        {
            // The cast avoids integer division. Example: 70 of 100 points gives 70 percent, which
            // is below a MinGold of 90 but at least a MinSilver of 65, so the result is Silver.
            // With MaxPoints 0, positive points give infinity and so Gold, while zero points give
            // NaN, which fails every comparison and gives Unranked.
            float percentage = (float)userData.Points/userData.MaxPoints * 100.0f;

            // Thresholds are checked from the highest down, so the first one met wins.
            if (percentage >= levelData.MinGold)
                return RankingBall.Gold;
            if (percentage >= levelData.MinSilver)
                return RankingBall.Silver;
            if (percentage >= levelData.MinBronze)
                return RankingBall.Bronze;

        }

        return RankingBall.Unranked;
    }
}
