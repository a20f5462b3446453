using System;
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Net.Http;
using System.Net.Http.Json;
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
    
    /// <summary>
    /// Fetches the table, best score first, and raises DownloadScoresComplete with it, or with
    /// null when it could not be had. The frame is not held up.
    /// </summary>
    public async void DownloadScoresAsync()
    {
        List<ScoreItem> scores;
        try
        {
            using (HttpClient client = new HttpClient())
            {
                scores = await client.GetFromJsonAsync<List<ScoreItem>>(url + "?key=" + Uri.EscapeDataString(key));
            }
        }
        catch (Exception)
        {
            scores = null;
        }
        if (DownloadScoresComplete != null)
            DownloadScoresComplete(scores);
    }

    /// <summary>
    /// Sends the score and raises UpdateScoreComplete with whether the server took it. The frame
    /// is not held up.
    /// </summary>
    public async void UpdateScoreAsync(string nick, int score)
    {
        ScoreItem userInfo = new ScoreItem();
        userInfo.nick = nick;
        userInfo.score = score;
        userInfo.duid = duid;

        bool taken;
        try
        {
            using (HttpClient client = new HttpClient())
            {
                HttpResponseMessage response = await client.PostAsJsonAsync(url + "?key=" + Uri.EscapeDataString(key), userInfo);
                taken = response.IsSuccessStatusCode;
            }
        }
        catch (Exception)
        {
            taken = false;
        }
        if (UpdateScoreComplete != null)
            UpdateScoreComplete(taken);
    }
}
