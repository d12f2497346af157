// One test a job, each through the example's scene and commands. The engine stand-in is static,
// so the tests run one at a time.
using System;
using System.IO;
using System.Linq;
using ByteDance.Union;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the example scene with text commands, then checks the text screen and the
/// captured console output. The constructor clears stored prefs, turns ad fill back on, redirects
/// the console and loads a fresh scene for one frame, so each test starts the same way. Tray forces
/// chosen piece types into the three slots, Run feeds commands and returns the screen, and Board
/// cuts the board rows out of that screen.
/// </summary>
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Prefs live in a static dictionary, so clearing them stops one test's saved values from
        // reaching the next.
        PlayerPrefs.DeleteAll();
        SDK.NoFill = false;
        // The ad, sound and music lines that the tests look for all arrive through the console, so
        // output captures them for each test.
        Console.SetOut(output);
        Start();
    }

    static void Start(int width = 720, int height = 1560)
    {
        Scene.Load(width, height);
        Scene.Frames(1);
    }

    static string Run(params string[] commands)
    {
        foreach (string command in commands)
            Scene.Command(command);
        return Scene.Screen();
    }

    static string[] Lines(string screen) => screen.Split(Environment.NewLine);

    static string Board(string screen) => string.Join("/", Lines(screen).Skip(1).Take(8));

    static void Tray(params int[] types)
    {
        for (int i = 0; i < 3; i++)
            PreSquare.instance.SetSquare(i, types[i], 1);
    }

    [Fact]
    public void PlacingFillsTheBoardOnlyWhereThePieceFits()
    {
        Tray(7, 7, 0);
        string screen = Run("drag 0 94 -94");
        // A drag to (94, -94) puts the 2x2 piece's top-left cell at row 1, column 1: each cell is
        // 94 units, and y grows downward as a negative number.
        Assert.Equal("........|.11.....|.11.....", string.Join("|", Lines(screen).Skip(1).Take(3)));
        Assert.StartsWith("score 4 ", screen);
        Assert.Contains("slot 0: -", screen);

        string placed = screen;
        // At (188, -188) the piece would cover cell (2, 2), which is already filled, so the board
        // is unchanged and the piece goes back to its slot.
        screen = Run("drag 1 188 -188");
        Assert.Equal(Board(placed), Board(screen));
        Assert.Contains("slot 1: ## ##", screen);
        Assert.Equal(-900, PreSquare.instance.squares[1].transform.position.y);

        SquareCtr piece = PreSquare.instance.squares[2];
        var data = new UnityEngine.EventSystems.PointerEventData { position = new Vector2(0, 0) };
        // Calling the drag handlers directly exposes the shadow: half visible over the free cell
        // (0, 0), transparent over the filled cell (1, 1), and hidden once the drag ends.
        piece.OnBeginDrag(data);
        piece.OnDrag(data);
        Transform board = GameHelp.instance.transform;
        CanvasGroup shadow = Enumerable.Range(0, board.childCount).Select(i => board.GetChild(i).GetComponent<ShadowCtr>())
            .Single(s => s != null && s.gameObject.activeSelf).GetComponent<CanvasGroup>();
        Assert.Equal(0.5f, shadow.alpha);
        data.position = new Vector2(94, -94);
        piece.OnDrag(data);
        Assert.Equal(0f, shadow.alpha);
        piece.OnEndDrag(data);
        Assert.False(shadow.gameObject.activeSelf);
    }

    [Fact]
    public void FullRowAndColumnClearTogetherForTenPointsALine()
    {
        Tray(5, 3, 6);
        // Fills seven cells along row 0 and seven down column 7 from row 1; 658 is 7 × 94.
        Run("drag 0 0 0", "drag 1 376 0", "drag 2 658 -94");
        Tray(4, 0, 0);
        string screen = Run("drag 0 658 -470");
        Assert.Equal("1111111./.......1/.......1/.......1/.......1/.......1/.......1/.......1", Board(screen));
        // The single cell at row 0, column 7 completes both lines: 15 placed cells plus 10 for
        // each of the two lines gives 35.
        screen = Run("drag 1 658 0");
        Assert.Equal("......../......../......../......../......../......../......../........", Board(screen));
        Assert.StartsWith("score 35  best 35", screen);

        TextAdd text = GameObject.Find("Score").GetComponent<TextAdd>();
        // The shown score steps toward 58 over frames and reads 45 after 1/30; after a new game
        // the best stays 58.
        text.addToText(58);
        Scene.Frames(1f / 30);
        Assert.StartsWith("score 45 ", Scene.Screen());
        Run("call Board NewGame");
        text.addToText(12);
        Assert.StartsWith("score 12  best 58", Run("wait 0"));
    }

    [Fact]
    public void TrayRefillsAndGameEndsWhenNoPieceFits()
    {
        Tray(8, 8, 8);
        // Three 3x3 pieces at rows and columns 0 and 3 (282 is 3 × 94) empty the tray, so it has
        // to refill.
        string screen = Run("drag 0 0 0", "drag 1 282 0", "drag 2 0 -282");
        Assert.DoesNotContain(": -", screen);
        Tray(8, 8, 8);
        // A fourth 3x3 at (3, 3) leaves only two-wide strips on the right and at the bottom, where
        // no 3x3 fits.
        screen = Run("drag 0 282 -282");
        Assert.Contains("ad: show full-screen video YOUR_GAME_OVER_AD_ID", output.ToString());
        Assert.EndsWith("GAME OVER" + Environment.NewLine, screen);

        screen = Run("click Retry");
        Assert.Contains("ad: show full-screen video YOUR_RETRY_AD_ID", output.ToString());
        Assert.DoesNotContain("GAME OVER", screen);
        Assert.StartsWith("score 0 ", screen);
        Assert.Equal(64, Board(screen).Count(c => c == '.'));
    }

    [Fact]
    public void UndoRestoresOneStepFreeFirstThenThroughTheAd()
    {
        Tray(0, 7, 0);
        string before = Run("drag 1 0 0");
        // The free undo takes back the cell at row 0, column 2. That restores the board, the three
        // slot lines and the score of 4.
        string screen = Run("drag 0 188 0", "click Back");
        Assert.Equal(Lines(before).Skip(1).Take(11), Lines(screen).Skip(1).Take(11));
        Assert.StartsWith("score 4 ", screen);
        Assert.Contains("Back: can click, free 0", screen);

        Run("drag 0 188 0");
        // Once the free undo is spent, Back goes through the rewarded ad.
        screen = Run("click Back");
        Assert.Contains("ad: show reward video YOUR_BACK_REWARDED_AD_ID", output.ToString());
        Assert.Equal(Board(before), Board(screen));
        Assert.Contains("slot 0: #", screen);

        // Only one step is kept, so a third Back changes nothing.
        Assert.Equal(screen, Run("click Back"));
    }

    [Fact]
    public void RefreshGivesNewPiecesAndTurnsUndoOff()
    {
        Tray(0, -1, -1);
        Run("drag 0 0 0");
        // After a refresh, Back must not remove the placed cell, so the score stays 1.
        string screen = Run("click Refresh", "click Back");
        Assert.All(PreSquare.instance.squares, s => Assert.True(s.type >= 0));
        Assert.Equal('1', Board(screen)[0]);
        Assert.StartsWith("score 1 ", screen);
    }

    [Fact]
    public void BombClearsTheFilledCellsAroundItAndRechecksTheTray()
    {
        Tray(7, 7, 0);
        Run("drag 0 0 0", "drag 1 188 -188");
        PreSquare.instance.RemoveSquare(2);
        string screen = Run("click Bomb");
        Assert.Contains("slot 0: #", screen);
        Assert.Equal(-1, PreSquare.instance.squares[0].type);

        // A bomb at (1, 1) clears the filled cells in the 3x3 around it: (0,0), (0,1), (1,0),
        // (1,1) and (2,2). Three cells of the second block remain.
        screen = Run("drag 0 94 -94");
        Assert.Equal("......../......../...1..../..11..../......../......../......../........", Board(screen));
        Assert.DoesNotContain(": -", screen);
    }

    [Fact]
    public void AdsRefusedShowTheToastAndNoAdsRewardAtOnce()
    {
        Assert.Contains("ad: show banner YOUR_BANNER_AD_ID", output.ToString());
        Run("call Banner bannerHiden");
        Assert.Contains("ad: destroy banner YOUR_BANNER_AD_ID", output.ToString());

        SDK.NoFill = true;
        Start();
        // Without ad fill, the second Back shows the toast, which is gone one second later.
        Assert.Contains("toast: ad is not yet", Run("click Back", "click Back"));
        Assert.DoesNotContain("toast:", Run("wait 1"));

        Scene.Load();
        // Set after loading and before the first frame runs.
        GameObject.Find("AdManager").GetComponent<AdManager>().willShowAd = false;
        Scene.Frames(1);
        // Clears the captured output so the check below sees only what the refreshes print.
        output.GetStringBuilder().Clear();
        Run("click Refresh");
        Tray(-1, -1, -1);
        string screen = Run("click Refresh");
        Assert.Contains("Refresh: can click, free 0", screen);
        Assert.All(PreSquare.instance.squares, s => Assert.True(s.type >= 0));
        Assert.DoesNotContain("ad:", output.ToString());
    }

    [Fact]
    public void SoundFollowsTheVoiceSettingAndMusicIsKept()
    {
        Run("click Refresh");
        Run("call Audio openVoice", "click Bomb", "drag 0 0 0");
        Run("call Audio closeVoice", "click Back");
        // Only these two sound lines may appear, in this order, across both voice settings.
        Assert.Equal(new[] { "sound: click", "sound: bomb" }, Lines(output.ToString()).Where(l => l.StartsWith("sound:")));

        Run("call Music playBg");
        // Reloading keeps the music playing or stopped as it was last set, and the play line is
        // printed twice in all.
        Start();
        Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().isPlaying);
        Run("call Music stopBg");
        Start();
        Assert.False(GameObject.Find("Music").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(2, Lines(output.ToString()).Count(l => l == "music: play music"));
    }

    [Fact]
    public void CameraWidensOnlyOnTallerScreens()
    {
        Start(720, 1600);
        // 61.54 is 60 × 1600 / 1560; the shorter 1280 screen keeps 60.
        Assert.Contains("fov 61.54", Scene.Screen());
        Start(720, 1280);
        Assert.Contains("fov 60", Scene.Screen());
    }
}
