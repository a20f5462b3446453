using System;
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using UnityEngine;

public class HighscoreService
{
    public class ScoreItem  
    {
        public int? id { get; set; }
        public string nick { get; set; }
        public int score { get; set; }
        public string duid { get; set; }
    }

    public event Action<List<ScoreItem>> DownloadScoresComplete;
    public event Action<bool> UpdateScoreComplete;

    private string duid;

    public string url = "https://highscores.example/";
    public string key = "YOUR_API_KEY";

    public HighscoreService()
    {
        // The device id identifies this install in score entries.
        duid = SystemInfo.deviceUniqueIdentifier;
    }
    
    public void DownloadScoresAsync() {}

    public void UpdateScoreAsync(string nick, int score)
    {
        ScoreItem userInfo = new ScoreItem();
        userInfo.nick = nick;
        userInfo.score = score;
        userInfo.duid = duid;
    }
}
