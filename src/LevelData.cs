using UnityEngine;

/// <summary>
/// Medal thresholds for one level, as integer percentages of that level's maximum points.
/// </summary>
public class LevelData
{
    public int ID { get; private set; }                   
    public int MinGold { get; private set; }                    // minimalna ilosc punktow w procentach do zdobycia zlotej nagrody
    public int MinSilver { get; private set; }                  // minimalna ilosc punktow w procentach do zdobycia srebrnej nagrody
    public int MinBronze { get; private set; }                  // minimalna ilosc punktow w procentach do zdobycia brazowej nagrody

    /// <summary>
    /// Resource name of the track. Levels that share a name keep the music playing between them.
    /// </summary>
    public string Music;                                        // muzyka w poziomie 

    public LevelData(int ID,
                     int minGold,
                     int minSilver,
                     int minBronze)
    {
        this.ID = ID;
        this.MinGold = minGold;
        this.MinSilver = minSilver;
        this.MinBronze = minBronze;
    }
}
