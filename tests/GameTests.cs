/*
 * Tests a dog-shelter game in two ways: MenuTests and ShelterTests start it as a separate process
 * through Game, type press, click, wait and show commands, and read the printed screen with Game's
 * regex helpers; ScriptTests instead create objects and step frames in this process through Host.
 * Every process test passes a fixed seed, and most ShelterTests begin from InMainScene, which
 * presses Play and, unless told not to, waits five seconds so that a visitor is already asking.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game;

public class MenuTests
{
    [Fact]
    public void MusicPlaysAndPlayReachesMainSceneThroughLoading()
    {
        using var game = new Game(1);
        Assert.Contains("[sound] BGMusic", game.opening);
        // The loading screen has to be printed on the line just before the main scene, so Play
        // passes through it.
        Assert.Contains("scene LoadingScreen\nscene MainScene", game.Do("press Play"));
        string screen = game.Do("show");
        // Points yields one entry for each "collider Dog" line, so the shelter opens with three
        // dogs, the same number that Stats/Available shows.
        Assert.Equal(3, Points(screen, "Dog").Count);
        Assert.Equal("3", Text(screen, "Stats/Available"));
    }

    [Fact]
    public void HowToPlayBackAndQuit()
    {
        using var game = new Game(1);
        Assert.Contains("scene HowToPlayScene", game.Do("press HowToPlay"));
        Assert.Contains("buttons: Back", game.Do("show"));
        Assert.Contains("scene MenuScene", game.Do("press Back"));
        Assert.Contains("buttons: Play HowToPlay Quit", game.Do("show"));
        game.Do("press Quit");
        // Quit must end the process; Exited waits up to ten seconds for that.
        Assert.True(game.Exited());
    }
}

// Checks with no scene behind them: the scripts are called in this process.
public class ScriptTests
{
    [Fact]
    public void AnInvalidSceneNameLoadsNothing()
    {
        var output = new StringWriter();
        // Console output is redirected so the single error line can be compared exactly after
        // trimming.
        Console.SetOut(output);
        bool loaded = false;
        // If anything tried to load the registered LoadingScreen, this callback would set loaded
        // to true.
        Host.AddScene("LoadingScreen", () => loaded = true);
        new GameObject("Menu").AddComponent<MenuManager>().LoadLevel("NoScene");
        Host.Play(1);
        Assert.Equal("ERROR: Invalid scene name", output.ToString().Trim());
        Assert.False(loaded);
    }

    [Fact]
    public void TheRatingStaysBetweenZeroAndFive()
    {
        var bar = new GameObject("RatingBar");
        bar.AddComponent<Image>();
        bar.AddComponent<RatingBar>();
        Host.Play(1);
        // The rating update must clamp a value below zero up to 0 and, further down, a value above
        // five down to 5.
        GameManager.poundRating = -0.25f;
        Delegates.onRatingUpdate();
        Assert.Equal(0f, GameManager.poundRating);
        GameManager.poundRating = 5.5f;
        Delegates.onRatingUpdate();
        Assert.Equal(5f, GameManager.poundRating);
    }

    // A game left for the menu must not act on the next one, which counts its decline once.
    [Fact]
    public void ANewGameAfterTheMenuRunsAlone()
    {
        Scenes.Register();
        // The first game runs 50 Host.Play steps and is then replaced by a fresh one, so any
        // decline the first game counted would raise Failed above 1.
        NewGame();
        Host.Play(50);
        NewGame();
        Host.Play(260);
        Press("Decline");
        Host.Play(110);
        // Failed is read before going back to the menu.
        string failed = Host.Live<TMP_Text>().First(t => t.gameObject.name == "Failed").text;
        SceneManager.LoadScene("MenuScene");
        Host.Play(1);
        Assert.Equal("1", failed);
    }

    static void NewGame()
    {
        SceneManager.LoadScene("MenuScene");
        Host.Play(1);
        Press("Play");
    }

    static void Press(string name)
    {
        // Setting pressed only marks the button; the Play step after it lets the game act on it.
        Host.Live<Button>().First(b => b.gameObject.name == name).pressed = true;
        Host.Play(1);
    }
}

public class ShelterTests
{
    [Fact]
    public void ClickingADogTogglesItsInfoButNotWhileAVisitorWaits()
    {
        using var game = InMainScene(2, false);
        string dog = Points(game.Do("show"), "Dog")[0];
        game.Do("click " + dog);
        string screen = game.Do("show");
        Assert.Matches("^\\w+$", Text(screen, "InfoPanel/Name"));
        // Assert.InRange includes both ends, so ages 0 through 11 pass.
        Assert.InRange(int.Parse(Text(screen, "InfoPanel/Age")), 0, 11);
        // Assert.Equal compares the keys in order, so the traits must be listed as kids, activity,
        // size, age.
        Assert.Equal(new[] { "kids", "activity", "size", "age" }, Traits(Text(screen, "InfoPanel/Attributes")).Keys);
        game.Do("click " + dog);
        Assert.DoesNotContain("InfoPanel", game.Do("show"));
        // After five seconds a visitor waits, and clicking the same dog must no longer open the
        // panel.
        game.Do("wait 5");
        game.Do("click " + dog);
        Assert.DoesNotContain("InfoPanel", game.Do("show"));
    }

    [Fact]
    public void AVisitorArrivesWithinFiveSeconds()
    {
        using var game = InMainScene(3, false);
        Assert.Contains("[sound] Bell", game.Do("wait 5"));
        string screen = game.Do("show");
        Assert.Matches("^\\w+ \\w+$", Text(screen, "RequestDialog/Name"));
        // Only the text after "Looking for:" is kept, so the visitor's name and greeting are not
        // read as traits.
        string wishes = Text(screen, "RequestDialog/Speech").Split("Looking for:")[1];
        Assert.Equal(new[] { "kids", "activity", "size", "age" }, Traits(wishes).Keys);
        Assert.Contains("buttons: Accept Decline", screen);
    }

    [Fact]
    public void DecliningLowersTheRatingAndCountsAFailure()
    {
        using var game = InMainScene(4);
        // The rating starts at 0.8; declining takes 0.05 off, giving 0.75.
        Assert.Equal(0.8, Fill(game.Do("show")));
        game.Do("press Decline");
        string screen = game.Do("show");
        Assert.Equal(0.75, Fill(screen));
        Assert.Equal("Rating decreased!", Text(screen, "Alert"));
        // Failed only counts after a little over two seconds, and the alert is gone by 3.1
        // seconds.
        game.Do("wait 2.1");
        Assert.Equal("1", Text(game.Do("show"), "Stats/Failed"));
        game.Do("wait 1");
        Assert.DoesNotContain("Rating decreased!", game.Do("show"));
    }

    // Accepts the waiting visitor and adopts the first dog; the reaction must fit the score that the screen shows.
    static double AdoptFirstDog(Game game)
    {
        var wishes = Traits(Text(game.Do("show"), "Speech").Split("Looking for:")[1]);
        game.Do("press Accept");
        string screen = game.Do("show");
        // Right after accepting, the search timer is full, within a small margin.
        Assert.InRange(Fill(screen, "SearchTimerBG/SearchTimer"), 0.99, 1);
        Assert.Equal(Points(screen, "Dog").Count, Points(screen, "AdoptBtn").Count);
        string dog = Points(screen, "Dog")[0];
        game.Do("click " + dog);
        // Each of the four traits adds 0.125 when it matches the wish and subtracts 0.125 when it
        // doesn't; three matches and one miss give 0.25, which must produce "seems good".
        double score = Traits(Text(game.Do("show"), "InfoPanel/Attributes")).Sum(t => wishes[t.Key] == t.Value ? 0.125 : -0.125);
        // The first AdoptBtn is clicked, and the check below confirms that the first dog is the
        // one removed.
        game.Do("click " + Points(screen, "AdoptBtn")[0]);
        screen = game.Do("show");
        Assert.DoesNotContain(dog, Points(screen, "Dog"));
        Assert.Contains(score switch { 0.5 => "wonderful match", 0.25 => "seems good", 0 => "an ok match", -0.25 => "If you say so", _ => "personal insult" }, Text(screen, "Speech"));
        return score;
    }

    [Fact]
    public void AdoptingScoresTheDogAgainstTheWishes()
    {
        using var game = InMainScene(5);
        double score = AdoptFirstDog(game);
        game.Do("wait 2.1");
        // The rating moves by a fifth of the score, compared to five decimal places: a score of
        // 0.25 gives 0.85.
        Assert.Equal(0.8 + score / 5, Fill(game.Do("show")), 5);
        game.Do("wait 2");
        string screen = game.Do("show");
        Assert.Equal("1", Text(screen, "Stats/Rehomed"));
        // Three dogs, minus the adopted one, plus two newcomers makes four.
        Assert.Equal(4, Points(screen, "Dog").Count);
        Assert.Equal("2 new dogs need homes", Text(screen, "Alert"));
    }

    [Fact]
    public void TheSearchTimerRunsOutAfterTenSeconds()
    {
        using var game = InMainScene(6);
        game.Do("press Accept");
        // The adopt buttons last through 9.9 seconds and are gone by 10.1, and running out of time
        // takes 0.1 off the rating, from 0.8 to 0.7.
        game.Do("wait 9.9");
        Assert.Equal(3, Points(game.Do("show"), "AdoptBtn").Count);
        game.Do("wait 0.2");
        string screen = game.Do("show");
        Assert.Empty(Points(screen, "AdoptBtn"));
        Assert.Equal(0.7, Fill(screen));
    }

    [Fact]
    public void FiftyAdoptionsWinAndStopTime()
    {
        using var game = InMainScene(7);
        // Each round adopts a dog and then waits eight seconds for the next visitor; Victory must
        // not appear before the fiftieth adoption.
        for (int i = 0; i < 50; i++)
        {
            Assert.DoesNotContain("Victory", game.Do("show"));
            AdoptFirstDog(game);
            game.Do("wait 8");
        }
        // Game time stops, so no visitor comes.
        game.Do("wait 10");
        string screen = game.Do("show");
        Assert.Contains("Victory!", screen);
        Assert.DoesNotContain("RequestDialog", screen);
    }

    [Fact]
    public void DecliningUntilNineteenDogsWaitLoses()
    {
        using var game = InMainScene(10);
        string screen = game.Do("show");
        int waiting;
        do
        {
            waiting = int.Parse(Text(screen, "Stats/Available"));
            game.Do("press Decline");
            game.Do("wait 5.1");
            screen = game.Do("show");
            // The count is read before each decline, so Game over must appear exactly on the round
            // that began with 19 or more dogs waiting, and the rating bar is then empty.
            Assert.Equal(waiting >= 19, screen.Contains("Game over"));
        }
        while (waiting < 19);
        Assert.Equal(0, Fill(screen));
    }
}
