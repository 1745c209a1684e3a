// Plays the jobs of shared/JOBS.md through the start program's scenes and input, then the rules they rest on.
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Each test starts from a fresh boot on the title screen.
    /// </summary>
    public GameTests() => Program.Boot();

    /// <summary>
    /// Only the screen after the last line is returned.
    /// </summary>
    static string Play(params string[] lines)
    {
        var screen = "";
        foreach (var line in lines) screen = Program.Play(line);
        return screen;
    }

    static Transform Find(string name) => GameObject.Find(name)?.transform;
    /// <summary>
    /// Teleports the player onto the ground top, and physics continues from there.
    /// </summary>
    static void MoveRemoteTo(float x) => Find("Remote").position = new Vector3(x, 0.5f, 0);
    /// <summary>
    /// Walking 100 frames at 5 units per second reaches x 10 past the eggs at 3, 5 and 7 and the
    /// red bull at 9. Then 50 idle frames pass before space is pressed.
    /// </summary>
    static void ArmLaser() => Play("click", "100 right", "50", "space");

    [Fact]
    public void StartGameOpensLevelOneWithAFreshGameManager()
    {
        Assert.StartsWith("scene 3: ", Play("click"));
        Assert.NotNull(Find("GameManager"));
        var game = GameManager.control;
        Assert.Equal((5, 0, 1), (game.GetLives(), game.GetScore(), game.GetCurrentLevel()));
    }

    [Fact]
    public void LevelHudAndLevelTwoSettings()
    {
        Assert.StartsWith("scene 3: LIVES: 5 | LEVEL: 1 | Remote", Play("click"));
        GameManager.control.ClearedLevel();
        Assert.StartsWith("scene 4: LIVES: 5 | LEVEL: 2 | Remote", Play(""));
        Assert.Equal(890, Find("LevelManager").GetComponent<LevelManager>().endCoordinate);
        Assert.Equal(10, Find("Remote").GetComponent<Player>().jumpForce);
    }

    [Fact]
    public void WalkAndJumpOnlyFromTheGround()
    {
        Play("click", "50 right");
        // 50 frames × 0.02 s × 5 = 5 units.
        Assert.Equal(5, Find("Remote").position.x, 1);
        Play("up", "10");
        Assert.True(Find("Remote").position.y > 1.2f);
        Play("60");
        // Landing snaps the player to the ground top 0 plus its half height 0.5.
        Assert.Equal(0.5f, Find("Remote").position.y);
        Play("25 up");
        // Holding up for 25 frames gives a single jump, so the height stays in range.
        Assert.InRange(Find("Remote").position.y, 1.5f, 2.3f);
    }

    [Fact]
    public void PickUpsShowTheirIcons() =>
        Assert.Contains("LEVEL: 1 | BadEggV2 | BadEggV2 | BadEggV2 | Remote (10.0, 0.5) | Bird", Play("click", "100 right"));

    [Fact]
    public void LaserFiresAheadAndFliesRight()
    {
        ArmLaser();
        // The laser appears 3 units ahead of the player at x 10, then moves 0.15 per frame, which
        // is 7.5 units per second at 0.02 s.
        Assert.Equal(13, Find("Laser").position.x, 3);
        Play("");
        Assert.Equal(13.15f, Find("Laser").position.x, 3);
    }

    [Fact]
    public void LaserNeedsThreeEggsOneRedBullAndTheCooldown()
    {
        Play("click", "100 right", "space");
        Assert.Null(Find("Laser"));
        Program.Boot();
        Play("click", "80 right", "100", "space");
        Assert.Null(Find("Laser"));
        Play("20 right", "space");
        Assert.NotNull(Find("Laser"));
    }

    [Fact]
    public void BirdPatrolsAndTheLaserKillsIt()
    {
        Play("click");
        var bird = Find("Bird");
        // The bird's position is checked every 25 frames over 1000 frames.
        for (int i = 0; i < 40; i++)
        {
            Play("25");
            Assert.InRange(bird.position.x, 12.4f, 27.6f);
        }
        ArmLaser();
        Assert.Contains("SCORE: 200", Play("300"));
        Assert.Null(Find("Bird"));
    }

    [Fact]
    public void BirdOrFallCostsALife()
    {
        Play("click");
        MoveRemoteTo(Find("Bird").position.x);
        Assert.StartsWith("scene 3: LIVES: 4 | LEVEL: 1 | Remote (0.0, 0.5)", Play(""));
        // 150 frames left is 15 units, carrying the player past the ground's left edge at -5.
        Assert.StartsWith("scene 3: LIVES: 3", Play("150 left"));
    }

    [Fact]
    public void ClearingLevelOneOpensLevelTwoAndLevelTwoTheWinScreen()
    {
        // A second click before reaching the end changes nothing.
        Assert.DoesNotContain("CLEARED", Play("click", "click"));
        MoveRemoteTo(30);
        Assert.Contains("LEVEL CLEARED | CLICK TO CONTINUE", Play(""));
        Assert.StartsWith("scene 4: ", Play("click"));
        MoveRemoteTo(890);
        // The empty frame reaches the end, and the click then leaves the last level.
        Assert.StartsWith("scene 2: YOU WIN | SCORE: 0", Play("", "click"));
    }

    [Fact]
    public void NothingMovesOrCountsOnceTheLevelIsCleared()
    {
        ArmLaser();
        MoveRemoteTo(30);
        // Movement input after clearing leaves the player at 30 and the bird alive.
        Play("", "300 right");
        Assert.Equal(30, Find("Remote").position.x);
        Assert.NotNull(Find("Bird"));
    }

    [Fact]
    public void CameraFollowsThePlayer()
    {
        Play("click", "50 right", "");
        Assert.Equal(Find("Remote").position + new Vector3(0, 1, -10), Find("Main Camera").position);
    }

    [Fact]
    public void SixthDeathShowsTheScoreAndRestartResets()
    {
        // Killing the bird scores 200. Five falls take the lives from 5 to 0, the sixth opens game
        // over with the score, and two clicks return to a level with reset lives and score.
        ArmLaser();
        Play("300");
        for (int i = 0; i < 5; i++) Play("150 left");
        Assert.StartsWith("scene 3: LIVES: 0", Play(""));
        Assert.StartsWith("scene 1: GAME OVER | SCORE: 200", Play("150 left"));
        Assert.StartsWith("scene 0", Play("click"));
        Assert.StartsWith("scene 3: LIVES: 5", Play("click"));
        Assert.Equal(0, GameManager.control.GetScore());
    }
}
