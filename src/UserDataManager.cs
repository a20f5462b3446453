using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The player's settings and best results, kept as JSON in a file under
/// Application.persistentDataPath.
/// </summary>
public class UserDataManager
{
    /// <summary>
    /// The best result of one level.
    /// </summary>
    public class UserData
    {
        public int LevelID { get; private set; }
        public int Points { get; set; }
        public int MaxPoints { get; set; }

        public UserData(int levelID, int points, int maxPoints)
        {
            this.LevelID = levelID;
            this.Points = points;
            this.MaxPoints = maxPoints;
        }
    }

    public bool BackgroundMusic { get; set; }
    public bool SoundEffects { get; set; }
    public string PlayerName { get; set; }
    public int ChapterReached { get; set; }
    public List<UserData> UserDataList { get; set; }

    static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "userdata.json"); }
    }

    /// <summary>
    /// Without a file, as on a first start, music and sound are on and chapter 1 is reached.
    /// </summary>
    public void Read()
    {
        UserDataManager stored = new UserDataManager { BackgroundMusic = true, SoundEffects = true, ChapterReached = 1, UserDataList = new List<UserData>() };
        if (File.Exists(FilePath))
        {
            stored = JsonSerializer.Deserialize<UserDataManager>(File.ReadAllText(FilePath));
        }
        BackgroundMusic = stored.BackgroundMusic;
        SoundEffects = stored.SoundEffects;
        PlayerName = stored.PlayerName;
        ChapterReached = stored.ChapterReached;
        UserDataList = stored.UserDataList;
    }

    public void Save()
    {
        File.WriteAllText(FilePath, JsonSerializer.Serialize(this));
    }

    public int GetTotalPoints()
    {
        return UserDataList.Sum(x => x.Points);
    }

    /// <summary>
    /// Null when the level has no stored result.
    /// </summary>
    public UserData GetUserData(int levelID)
    {
        return UserDataList.Find(x => x.LevelID == levelID);
    }
}
