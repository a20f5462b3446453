/*
 * Checks the highscore upload and download against a local HighscoreServer. Each result comes back
 * through the service's completion events and is awaited no longer than Wait. The first test
 * drives the game itself, and the other two build a bare HighscoreService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Xunit;

public class HighscoreTests
{
    /// <summary>
    /// WaitAsync throws TimeoutException once this passes, so a callback that never comes fails the
    /// test instead of hanging it.
    /// </summary>
    static readonly TimeSpan Wait = TimeSpan.FromSeconds(5);

    [Fact]
    public async Task SummarySendsTheTotalAndTheTableKeepsOneEntryADeviceBestFirst()
    {
        Play.Level(101);
        HighscoreService service = GameController.Instance.HighscoreService;
        using HighscoreServer server = new HighscoreServer(service.key);
        service.url = server.Url;
        TaskCompletionSource<bool> taken = new TaskCompletionSource<bool>();
        service.UpdateScoreComplete += result => taken.TrySetResult(result);
        // Finishing level 101 with 180 points brings up the summary, which submits the score with
        // no explicit call.
        Play.Finish(180);
        Assert.True(await taken.Task.WaitAsync(Wait));

        using (HttpClient client = new HttpClient())
            await client.PostAsJsonAsync(server.Url + "?key=" + service.key, new HighscoreService.ScoreItem { nick = "Bo", score = 200, duid = "other" });
        taken = new TaskCompletionSource<bool>();
        // Level 102's 100 points raise the total to 280. The table ending with two rows shows that
        // this submission replaced the device's 180 rather than adding a row.
        GameController.Instance.UserDataManager.UserDataList.Add(new UserDataManager.UserData(102, 100, 250));
        GameController.Instance.SendHighscore();
        Assert.True(await taken.Task.WaitAsync(Wait));

        TaskCompletionSource<List<HighscoreService.ScoreItem>> table = new TaskCompletionSource<List<HighscoreService.ScoreItem>>();
        service.DownloadScoresComplete += scores => table.TrySetResult(scores);
        service.DownloadScoresAsync();
        List<HighscoreService.ScoreItem> scores = await table.Task.WaitAsync(Wait);
        // Best first: this device's 280, then 200, numbered 1 and 2.
        Assert.Equal(new[] { 280, 200 }, scores.Select(item => item.score));
        Assert.Equal(new int?[] { 1, 2 }, scores.Select(item => item.id));
    }

    [Fact]
    public async Task WrongKeyIsRefused()
    {
        using HighscoreServer server = new HighscoreServer("right");
        HighscoreService service = new HighscoreService { url = server.Url, key = "wrong" };
        TaskCompletionSource<bool> taken = new TaskCompletionSource<bool>();
        service.UpdateScoreComplete += result => taken.TrySetResult(result);
        service.UpdateScoreAsync("Ann", 10);
        Assert.False(await taken.Task.WaitAsync(Wait));
    }

    [Fact]
    public async Task NoServerGivesNoTable()
    {
        HighscoreServer server = new HighscoreServer("key");
        // Disposing first leaves Url with nothing listening, so the download reports null rather
        // than an empty list.
        server.Dispose();
        HighscoreService service = new HighscoreService { url = server.Url };
        TaskCompletionSource<List<HighscoreService.ScoreItem>> table = new TaskCompletionSource<List<HighscoreService.ScoreItem>>();
        service.DownloadScoresComplete += scores => table.TrySetResult(scores);
        service.DownloadScoresAsync();
        Assert.Null(await table.Task.WaitAsync(Wait));
    }
}
