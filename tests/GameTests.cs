/*
 * Drives the game headlessly by feeding typed command lines to Program.Run, then checks engine
 * objects and the captured console text. Each test points PlayerPrefs at its own empty temporary
 * file, so money, skins and top score start unset unless a test writes that file itself. Play
 * returns only what was printed since the previous Play or Start, so every assert sees the output
 * of its own commands. A second Start shows what survives a restart through the prefs file. Fit,
 * HitNextWall and Lose read Program.NextObstacle to choose a shape that passes or hits the coming
 * wall.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

//the engine's state is static: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//Each test starts the game as example/ does and plays it with typed lines
public class GameTests : IDisposable
{
    /// <summary>
    /// GetTempFileName creates the file, and Dispose deletes it after the test.
    /// </summary>
    readonly string prefs = Path.GetTempFileName();
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        PlayerPrefs.path = prefs;
        // Every Console write lands here, including the "Ad shown:" line from the ad stub.
        Console.SetOut(output);
    }

    public void Dispose() => File.Delete(prefs);

    //what the program printed since the last call
    string Play(params string[] lines)
    {
        foreach (string line in lines) Program.Run(line);
        string printed = output.ToString();
        // Clearing after each read keeps the output of one Play out of the next.
        output.GetStringBuilder().Clear();
        return printed;
    }

    string Start()
    {
        Program.Start();
        return Play();
    }

    //the swipe that lets the body through the next wall
    static string Fit() => Program.NextObstacle().name switch { "obsLow" => "swipe 1920 0", "obsHigh" => "swipe 0 1920", _ => "wait 0" };

    //runs the body into the next wall with a shape that doesn't fit it: wide for obsHigh, tall for the others
    string HitNextWall()
    {
        // A wide swipe is for obsHigh and a tall one for the rest. Three in a row press the shape
        // against its limit: from 3x3, two tall swipes already give (1, 7).
        string swipe = Program.NextObstacle().name == "obsHigh" ? "swipe 1920 0" : "swipe 0 1920";
        string printed = Play(swipe, swipe, swipe);
        int health = Score.health;
        // Waits in 0.1 steps until health changes, at most 100 times; if no hit comes, it returns
        // without failing.
        for (int i = 0; i < 100 && ScoreAndHealth.instance.health == health; i++) printed += Play("wait 0.1");
        return printed;
    }

    /// <summary>
    /// Three hits take the starting health of 3 to 0, the losing branch in PlayerCollision.
    /// </summary>
    string Lose() => HitNextWall() + HitNextWall() + HitNextWall();

    static Transform Body => Player.instance.rb.transform;
    static ScoreAndHealth Score => ScoreAndHealth.instance;
    static SkinChange Skins => UnityEngine.Object.FindObjectOfType<SkinChange>();
    static Vector3 Shape(Transform t) => t.localScale;
    static bool Shows(string screen) => Scenes.screens[screen].activeSelf;

    [Fact]
    public void LoadingShowsProgressThenTheMenu()
    {
        string[] lines = Start().Split('\n', StringSplitOptions.RemoveEmptyEntries);

        // Start returns only after loading, which takes at least 3 seconds of game time.
        Assert.True(Time.time >= 3);
        Assert.Contains(lines, l => l.EndsWith("Loading 0%"));
        Assert.Contains(lines, l => l.EndsWith("Loading 100%"));
        Assert.StartsWith("Menu |", lines.Last());
    }

    [Fact]
    public void TapStartsARun()
    {
        Start();
        Play("tap 500 800");

        Assert.True(Shows("Game"));
        Assert.False(Shows("Menu"));
        Assert.Equal(3, Score.health);
        Assert.Equal("3x", Score.healthText.text);
        Assert.Equal(0, Score.score);
        Assert.True(Player.instance.move);
        Assert.True(Body.GetComponent<PlayerCollision>().speedParticle.activeSelf);
        Assert.Contains("HideSkin", Body.GetComponent<Animator>().triggers);
    }

    [Fact]
    public void TapOnAButtonStartsNoRun()
    {
        Start();
        // A click on a UI button must not also count as the tap that starts a run.
        Play("click Shop");

        Assert.True(Shows("Shop"));
        Assert.False(Shows("Game"));
        Assert.False(Player.instance.move);
        Assert.False(Player.instance.isGame);
    }

    [Fact]
    public void BodyRunsAndCameraFollows()
    {
        Start();
        Vector3 offset = CameraController.instance.transform.position - Body.position;
        Play("tap 500 800", "wait 2");

        // Two seconds give about 10 units, about 5 per second, as in the pause test.
        Assert.InRange(Body.position.z, 9.9f, 10.3f);
        Vector3 now = CameraController.instance.transform.position - Body.position;
        // Only y and z of the camera offset are compared, so x may differ.
        Assert.Equal((offset.y, offset.z), (now.y, now.z));
    }

    [Fact]
    public void TrackIsLaidAheadAndTakenBackBehind()
    {
        Start();
        var map = MapGenerator.instance;
        GameObject first = map.arrayOfObjects[0];

        // Floors are laid every 10 units from 0 to 140, and walls every 30 from 20.
        Assert.Equal(Enumerable.Range(0, 15).Select(i => i * 10f), map.arrayOfObjects.Where(o => o.tag == "Floor").Select(o => o.transform.position.z));
        Assert.Equal(new[] { 20f, 50, 80, 110, 140 }, map.arrayOfObjects.Where(o => o.tag == "Obstacle").Select(o => o.transform.position.z));
        // Floors come from the "Floor" pool and each wall from the pool named after it.
        Assert.All(map.arrayOfObjects, o => Assert.Contains(o, ObjectPooler.instance.poolDictionary[o.tag == "Floor" ? "Floor" : o.name]));

        Play("tap 500 800", "wait 8");

        float[] floors = map.arrayOfObjects.Where(o => o.tag == "Floor").Select(o => o.transform.position.z).ToArray();
        Assert.False(first.activeSelf);
        Assert.Equal(15, floors.Length);
        Assert.Equal(Enumerable.Range(0, 15).Select(i => floors[0] + i * 10), floors);
        // After 8 seconds the first floor is taken back; the 15 floors stay 10 apart and start at
        // least 10 units behind the body.
        Assert.InRange(floors[0], 10, Body.position.z - 10);

        //pools whose walls are all out give none and keep them all; the track is laid on without walls
        string[] walls = { "obsLow", "obsMid", "obsHigh" };
        // Takes every wall out at x 100 until SpawnFromPool returns null, so the pools are empty.
        foreach (string wall in walls) while (ObjectPooler.instance.SpawnFromPool(wall, new Vector3(100, 0, 0), Quaternion.identity) != null) { }
        Play("wait 4");

        // A pool keeps all 6 of its walls while they are out, and the map still lays all 15
        // floors.
        Assert.All(walls, wall => Assert.Equal(6, ObjectPooler.instance.poolDictionary[wall].Count));
        Assert.Equal(15, map.arrayOfObjects.Count(o => o.tag == "Floor"));
    }

    [Fact]
    public void SwipeChangesTheShapeAndItsShadow()
    {
        Start();
        Play("swipe 0 960");

        // From 3x3, a swipe to (0, 960) gives 2 wide and 4 tall.
        Assert.Equal(2, Shape(Player.instance.transform).x, 0.01f);
        Assert.Equal(4, Shape(Player.instance.transform).y, 0.01f);
        // The shadow quad copies the body's scale.
        Assert.Equal(Shape(Player.instance.transform), Shape(Player.instance.CastQuad.transform));

        //lifting the finger ended the swipe: the next one starts from where it is put down
        Play("swipe 1920 960");

        // Swiping back to (1920, 960) returns the shape to 3x3.
        Assert.Equal(3, Shape(Player.instance.transform).x, 0.01f);
        Assert.Equal(3, Shape(Player.instance.transform).y, 0.01f);
    }

    [Fact]
    public void ShapeIsHeldBetweenMinSizeAndMaxSize()
    {
        Start();
        Play("swipe 0 1920", "swipe 0 1920");

        // Each side is held between 1 and 7, so extra swipes change nothing.
        Assert.Equal((1f, 7f), (Shape(Player.instance.transform).x, Shape(Player.instance.transform).y));

        Play("swipe 1920 0", "swipe 1920 0", "swipe 1920 0", "swipe 1920 0");

        Assert.Equal((7f, 1f), (Shape(Player.instance.transform).x, Shape(Player.instance.transform).y));
    }

    [Fact]
    public void ShadowStandsOnTheNextWall()
    {
        Start();
        Vector3 shadow = Player.instance.CastQuad.transform.position;

        // Before the run, the shadow sits on the first wall at z 20, in line with the body.
        Assert.Equal((Body.position.x, 20f), (shadow.x, shadow.z));

        Play("tap 500 800", Fit(), "wait 5");

        // The trigger behind the passed wall moves the shadow on to the next wall at z 50.
        Assert.Equal(50, Player.instance.CastQuad.transform.position.z);
    }

    [Fact]
    public void HitWallCostsHealthThrowsBackAndRunsOnThroughIt()
    {
        Start();
        // The wall's position is read first, because the hit deactivates that wall.
        float wall = Program.NextObstacle().transform.position.z;
        HitNextWall();
        Play("wait 0.2");

        Assert.Equal((2, "2x"), (Score.health, Score.healthText.text));
        Assert.Contains("HealthDown", Score.healthText.GetComponent<Animator>().triggers);
        Assert.False(Player.instance.move);
        // The body height is its y scale, so y minus half of it is its bottom. A bottom above 0.1
        // means the body is in the air, and it is more than 2.5 units before the wall.
        Assert.True(Body.position.z < wall - 2.5f && Body.position.y - Shape(Player.instance.transform).y / 2 > 0.1f);

        Play("wait 3");

        Assert.True(Body.position.z > wall + 1);
        // Score stays 0 because PlayerCollision deactivates every child of the hit wall's parent.
        Assert.Equal((2, 0), (Score.health, Score.score));
    }

    [Fact]
    public void PassedWallScoresAndTheBestScoreIsKept()
    {
        Start();
        Play("tap 500 800", Fit(), "wait 5");

        // One passed wall gives 1, shown in both the in-game and the end score text.
        Assert.Equal((1, "1", "1"), (Score.score, Score.scoreText.text, Score.scoreTextEnd.text));
        Assert.Contains("ScoreAdd", Score.scoreText.GetComponent<Animator>().triggers);
        Assert.Equal("TOP SCORE: 1", Score.topScoreText.text);

        Start();

        // The top score comes back from the prefs file after a restart.
        Assert.Equal("TOP SCORE: 1", Score.topScoreText.text);
    }

    [Fact]
    public void LastHealthLostStopsTheBodyAndShowsTheLoseScreen()
    {
        Start();
        string printed = Lose();
        float z = Body.position.z;
        Play("wait 1", "tap 500 800");

        Assert.True(Shows("Lose"));
        Assert.False(Shows("Game"));
        Assert.Equal("0x", Score.healthText.text);
        Assert.False(Player.instance.move);
        Assert.False(Body.GetComponent<PlayerCollision>().speedParticle.activeSelf);
        // Neither the wait nor the tap moves the body after a loss.
        Assert.Equal(z, Body.position.z);
        // The first loss shows no ad.
        Assert.DoesNotContain("Ad shown", printed);

        //the second loss shows the video ad
        Play("click Continue");

        // Continue leaves 1 health, so one more hit loses again, and this time the video ad plays.
        Assert.Contains("Ad shown: video", HitNextWall());
        Assert.True(Shows("Lose"));
    }

    [Fact]
    public void ContinueShowsTheAdAndRunsOnWithContinueHealth()
    {
        Start();
        Lose();
        float z = Body.position.z;
        string printed = Play("click Continue", "wait 1");

        // The ad stub reports the ad finished at once, so Continue applies within the same
        // command.
        Assert.Contains("Ad shown: rewardedVideo", printed);
        Assert.Equal((1, "1x"), (Score.health, Score.healthText.text));
        Assert.True(Shows("Game"));
        Assert.False(Shows("Lose"));
        // In one second the body runs more than 4 units past where it stopped.
        Assert.True(Body.position.z > z + 4);
    }

    [Fact]
    public void HomeClearsTheTrackAndTheNextTapStartsAFreshRun()
    {
        Start();
        Lose();
        Play("click Home");

        Assert.True(Shows("Menu"));
        Assert.False(Shows("Lose"));
        Assert.DoesNotContain(MapGenerator.instance.arrayOfObjects, o => o.tag == "Obstacle");
        // After Home, everything on the track lies at least 10 units past harvestPosZ, the shadow
        // is parked at z -20 and the shape is back to 3x3.
        Assert.All(MapGenerator.instance.arrayOfObjects, o => Assert.True(o.transform.position.z >= MapGenerator.instance.harvestPosZ + 10));
        Assert.Equal(-20, Player.instance.CastQuad.transform.position.z);
        Assert.Equal((3f, 3f), (Shape(Player.instance.transform).x, Shape(Player.instance.transform).y));
        Assert.Contains("ShowSkin", Body.GetComponent<Animator>().triggers);

        Play("tap 500 800");

        Assert.True(Shows("Game"));
        Assert.True(Player.instance.move);
        Assert.Equal((3, 0), (Score.health, Score.score));
    }

    [Fact]
    public void PauseStopsTimeAndResumeRunsOn()
    {
        Start();
        Play("tap 500 800", "wait 1", "click Pause");
        float z = Body.position.z;
        Play("wait 1");

        Assert.Equal(0, Time.timeScale);
        Assert.True(Shows("Paused"));
        // With timeScale at 0, waiting does not move the body.
        Assert.Equal(z, Body.position.z);

        Play("click Resume", "wait 1");

        Assert.False(Shows("Paused"));
        // After Resume, one second gives about 5 units.
        Assert.InRange(Body.position.z - z, 4.9f, 5.3f);
    }

    [Fact]
    public void AdGivesCoinsKeptForTheNextStart()
    {
        Start();

        Assert.Contains("Ad shown: rewardedVideo", Play("click Ad"));
        // One ad gives 200 coins.
        Assert.Equal((200, "200"), (Score.money, Score.moneyText.text));

        Start();

        Assert.Equal((200, "200"), (Score.money, Score.moneyText.text));
    }

    [Fact]
    public void MoneyIsHeldAt100000()
    {
        File.WriteAllText(prefs, "Money=99900");
        Start();
        Play("click Ad", "click Ad");

        // 99900 plus two ads of 200 is held at 100000.
        Assert.Equal(100000, Score.money);
    }

    [Fact]
    public void UnlockedSkinIsPickedAndTheLastPickedComesBack()
    {
        Start();
        // Ten ads give 2000 coins, enough for two unlocks at 1000 each. Skin2 and then Skin1 are
        // picked, so Skin1 (skins[1]) is the last one picked.
        Play(Enumerable.Repeat("click Ad", 10).Concat(new[] { "click Shop", "click Unlock", "click Unlock", "click Skin2", "click Skin1" }).ToArray());
        GameObject skin = Skins.skins[1];

        Assert.Equal(0, Score.money);
        Assert.Same(skin.GetComponent<Rigidbody>(), Player.instance.rb);
        Assert.Equal(new[] { false, true, false }, Skins.skins.Select(s => s.activeSelf));
        Assert.Same(skin, CameraController.instance.player);
        // Only the picked skin is active. The camera follows it, and its button border turns red.
        Assert.Equal(Skins.borderRed, Skins.buttonsBorder[1].color);

        Start();

        Assert.Equal("Skin1", Body.gameObject.name);
        // After two unlocks every skin button is unlocked.
        Assert.All(Skins.buttonsBorder, b => Assert.True(b.GetComponent<SkinButton>().unlocked));
    }

    [Fact]
    public void UnlockNeeds1000AndALockedSkin_ALockedSkinIsNotPicked()
    {
        File.WriteAllText(prefs, "Money=999");
        Start();
        Play("click Shop", "click Unlock", "click Skin1");

        Assert.False(Skins.UnlockRandomButton.interactable);
        // At 999 coins, Unlock spends nothing, and the locked Skin1 cannot be picked.
        Assert.Equal(999, Score.money);
        Assert.Equal("Skin0", Body.gameObject.name);

        //the last 1000 spent turns Unlock off
        File.WriteAllText(prefs, "Money=1000");
        Start();
        Play("click Shop", "click Unlock", "click Unlock");

        Assert.False(Skins.UnlockRandomButton.interactable);
        // At exactly 1000, the first Unlock spends it all and the second does nothing.
        Assert.Equal(0, Score.money);

        File.WriteAllText(prefs, "Money=5000\nSkin1=1\nSkin2=1");
        Start();
        Play("click Shop");

        // With Skin1 and Skin2 saved as unlocked, Unlock stays off even with 5000 coins.
        Assert.False(Skins.UnlockRandomButton.interactable);
    }
}
