// The host's part: builds the scenes, plays each line of standard input as frames and prints the screen as text.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Click handler of the current scene's canvas. Build clears it on every scene load and sets it
    /// only for scenes 0, 1 and 2, so in a level a "click" line reaches scripts only through Input.
    /// </summary>
    static Action button;

    /// <summary>
    /// Prints the first screen, then one screen per line of input until input ends.
    /// </summary>
    public static void Main()
    {
        Console.WriteLine(Boot());
        for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(Play(line));
    }

    /// <summary>
    /// Clearing the object list lets a second call, as each test makes, start from nothing.
    /// LoadScene only records the index, so the build callback must be set before the Play("")
    /// frame builds scene 0 in its load step.
    /// </summary>
    public static string Boot()
    {
        GameObject.all.Clear();
        SceneManager.build = Build;
        SceneManager.LoadScene(0);
        return Play("");
    }

    /// <summary>
    /// A leading number is the frame count and the other words are keys held for every frame. "100
    /// right" plays 100 frames holding right, "click" plays one frame, and "" plays one frame with
    /// nothing held. GetKeyDown sees a key only on the first frame of a line.
    /// </summary>
    public static string Play(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        if (int.TryParse(words.FirstOrDefault(), out var frames)) words.RemoveAt(0);
        else frames = 1;
        Input.held = words.ToHashSet();
        // The handler runs before the frames, so a scene it loads is built during the first frame.
        if (words.Contains("click")) button?.Invoke();
        for (int i = 0; i < frames; i++)
        {
            Input.firstFrame = i == 0;
            Engine.Frame();
        }
        return Screen();
    }

    /// <summary>
    /// Lists the Text strings, or else the RawImage texture names, in creation order. It then lists
    /// the positions of the camera and of every sprite but Ground, formatted in invariant culture
    /// so the decimal point is always a dot. Empty entries are dropped.
    /// </summary>
    static string Screen() => $"scene {SceneManager.GetActiveScene().buildIndex}: " + string.Join(" | ", GameObject.all
        .Select(g => g.GetComponent<Text>()?.text ?? g.GetComponent<RawImage>()?.texture?.name)
        .Concat(GameObject.all.Where(g => g.name == "Main Camera" || g.GetComponent<SpriteRenderer>() != null && g.name != "Ground")
            .Select(g => FormattableString.Invariant($"{g.name} ({g.transform.position.x:0.0}, {g.transform.position.y:0.0})")))
        .Where(s => !string.IsNullOrEmpty(s)));

    /// <summary>
    /// Scene 0 is the title, 1 and 2 are the end screens, and every higher index builds the same
    /// level.
    /// </summary>
    static void Build(int scene)
    {
        button = null;
        if (scene == 0)
        {
            new GameObject("GameManager").AddComponent<GameManager>();
            button = Canvas("Untagged", "CLICK TO START").AddComponent<titlescreen>().StartGame;
            return;
        }
        if (scene < 3)
        {
            button = Canvas("Finish", scene == 1 ? "GAME OVER" : "YOU WIN", "").AddComponent<EndGameManager>().Restart;
            return;
        }
        // Ground spans x from -5 to 905 with its top at y 0, so the 1-high player placed at y 0.5
        // rests on it.
        Sprite("Ground", 450, -0.5f, 910, 1);
        var player = Sprite("Remote", 0, 0.5f, 1, 1);
        player.AddComponent<Rigidbody2D>();
        var remote = player.AddComponent<Player>();
        remote.walkSpeed = 5;
        remote.laserPrefab = Sprite("Laser", 0, 0, 0.5f, 0.2f, "LASER");
        remote.laserPrefab.AddComponent<Laser>();
        // The template leaves the object list, so it is neither shown, collided with nor updated.
        // Only Instantiate copies enter the scene.
        GameObject.all.Remove(remote.laserPrefab);
        foreach (var x in new[] { 3, 5, 7 }) Sprite("Egg", x, 0.5f, 0.5f, 0.5f, "egg");
        Sprite("RedBull", 9, 0.5f, 0.5f, 0.5f, "redbull");
        Sprite("Bird", 20, 0.5f, 1, 1, "birb").AddComponent<burb>();
        var level = new GameObject("LevelManager").AddComponent<LevelManager>();
        level.player = player;
        level.endCoordinate = 30;
        // The five texts start empty, and Screen skips them while they stay so.
        var canvas = Canvas("lvlcanvas", "", "", "", "", "");
        for (int i = 0; i < 3; i++) Child(canvas).AddComponent<RawImage>();
        var camera = new GameObject("Main Camera").AddComponent<CameraFollow>();
        camera.playerPosition = player.transform;
        camera.offset = new Vector3(0, 1, -10);
        // The camera starts at (0, 1.5, -10).
        camera.transform.position = player.transform.position + camera.offset;
    }

    static GameObject Sprite(string name, float x, float y, float width, float height, string tag = "Untagged")
    {
        var sprite = new GameObject(name) { tag = tag };
        sprite.transform.position = new Vector3(x, y, 0);
        // Physics uses half of this size as the box extents.
        sprite.AddComponent<SpriteRenderer>().size = new Vector2(width, height);
        return sprite;
    }

    static GameObject Canvas(string tag, params string[] texts)
    {
        var canvas = new GameObject("Canvas") { tag = tag };
        foreach (var text in texts) Child(canvas).AddComponent<Text>().text = text;
        return canvas;
    }

    static GameObject Child(GameObject parent)
    {
        // The constructor adds the child to the object list, so its text appears in Screen right
        // after the objects created before it.
        var child = new GameObject("");
        child.transform.SetParent(parent.transform);
        return child;
    }
}
