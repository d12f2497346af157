// The engine's part for the example and the tests: builds the scene's objects and prefabs as Unity
// would load them, runs the commands and prints what the screen would show.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// The game-over panel, kept so Screen can test whether it is showing; Load makes it the same
    /// object as the board's gameOver.
    /// </summary>
    static GameObject gameOver;
    /// <summary>
    /// The three tray buttons in print order back, refresh, bomb; held as MonoBehaviour because
    /// their types differ, and Screen reads their shared fields through dynamic.
    /// </summary>
    static MonoBehaviour[] buttons;

    /// <summary>A new scene on a screen of that size; PlayerPrefs are kept.</summary>
    public static void Load(int width = 720, int height = 1560)
    {
        // Empties the engine's object and coroutine lists first, so nothing from an earlier Load
        // is stepped again.
        EngineLoop.Clear();
        UnityEngine.Screen.width = width;
        UnityEngine.Screen.height = height;
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraAdjust>();

        AudioPlayCtr audio = new GameObject("Audio").AddComponent<AudioPlayCtr>();
        audio.asOne = Child(audio.gameObject, "One").AddComponent<AudioSource>();
        audio.asTwo = Child(audio.gameObject, "Two").AddComponent<AudioSource>();
        audio.clickClip = new AudioClip("click");
        GameObject music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<BgAudioCtr>().bgClip = new AudioClip("music");

        AdManager ads = new GameObject("AdManager").AddComponent<AdManager>();
        ads.willShowAd = true;
        new GameObject("Banner").AddComponent<GoogleAdBanner>();
        GameObject toast = new GameObject("Toast");
        toast.AddComponent<Text>();
        toast.AddComponent<ToastCtr>();
        GameObject score = new GameObject("Score");
        score.AddComponent<Text>();

        GameHelp board = new GameObject("Board").AddComponent<GameHelp>();
        // TextAdd goes on the Score object, whose Text is what Screen prints as the score.
        board.textAdd = score.AddComponent<TextAdd>();
        PreSquare tray = new GameObject("Tray").AddComponent<PreSquare>();
        // Tray at local y -900 with slots at local x 0, 300 and 600 from it; PreSquare parents
        // each new piece to its slot's transform.
        tray.transform.localPosition = new Vector3(0, -900);
        tray.squarePos = new[] { 0, 1, 2 }.Select(i => Child(tray.gameObject, "Slot" + i, i * 300).transform).ToArray();
        // One BackSquare component serves both as the board's undo button and as the ad manager's
        // back button.
        board.backSquare = ads.btnBackCtr = Button<BackSquare>("Back");
        ads.btnRePlaySetCtr = Button<ReplaySquare>("Refresh");
        ads.bombSquareCtr = Button<BombSquareCtr>("Bomb");
        buttons = new MonoBehaviour[] { ads.btnBackCtr, ads.btnRePlaySetCtr, ads.bombSquareCtr };
        gameOver = board.gameOver = new GameObject("GameOver");
        gameOver.AddComponent<NoClickCtr>();
        Child(gameOver, "Retry").AddComponent<BtnRetry>();
        // Left inactive, so the panel and its Retry child get no Awake or Update until it is
        // switched on; the engine loop only steps active objects.
        gameOver.SetActive(false);

        // Prefabs: inactive roots, blank placeholder art.
        GameObject[] squares = Enumerable.Range(0, 7).Select(i => Prefab("Square" + i)).ToArray();
        foreach (GameObject art in squares)
            art.AddComponent<CanvasGroup>();
        BlockCtr block = Prefab("Block").AddComponent<BlockCtr>();
        block.square0 = squares[0];
        block.square1 = squares[1];
        block.square2 = squares[2];
        block.square3 = squares[3];
        block.square4 = squares[4];
        block.square5 = squares[5];
        block.square6 = squares[6];
        block.bomb = Prefab("BombImg");
        block.bomb.AddComponent<CanvasGroup>();
        block.bombAudioClip = new AudioClip("bomb");
        // The bomb effect's clip sends BombEvent to its object 0.3 s after it starts and
        // BombEndEvent at 0.6 s; smokeGo sends only SmokeEvent at 0.3 s.
        block.bombGO = Effect(block, "bombGO", (0.3f, "BombEvent"), (0.6f, "BombEndEvent"));
        block.smokeGo = Effect(block, "smokeGo", (0.3f, "SmokeEvent"));
        GameObject shadow = Prefab("Shadow");
        shadow.AddComponent<CanvasGroup>();
        shadow.AddComponent<ShadowCtr>().block = block.gameObject;
        SquareCtr square = Prefab("Square").AddComponent<SquareCtr>();
        // Board cells and piece cells share this prefab, so PoolManager's one pool for it hands a
        // cell released from a tray piece back out as a board cell, and the other way round.
        square.block = board.block = block.gameObject;
        square.shadow = shadow;
        // The piece prefab that PreSquare copies into each slot.
        tray.square = square.gameObject;
    }

    static GameObject Child(GameObject parent, string name, float x = 0)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        child.transform.localPosition = new Vector3(x, 0);
        return child;
    }

    /// <summary>
    /// Prefab roots stay inactive, so they never get Awake, Start or Update;
    /// PoolManager.CreateObject switches each copy on.
    /// </summary>
    static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        prefab.SetActive(false);
        return prefab;
    }

    /// <summary>
    /// The three button types share these fields by name but no type beyond Component, so they are
    /// set through dynamic; a type lacking one of them throws at run time.
    /// </summary>
    static T Button<T>(string name) where T : Component, new()
    {
        GameObject go = new GameObject(name);
        dynamic button = go.AddComponent<T>();
        // Each button starts clickable with one free use, showing imgCan and hiding imgNo.
        button.canClickNum = 1;
        button.canClick = true;
        button.imgCan = Child(go, "imgCan");
        button.imgNo = Child(go, "imgNo");
        button.imgNo.SetActive(false);
        return (T)button;
    }

    /// <summary>
    /// A hidden child of the Block prefab, with an animaCtr pointing back at the block and a clip
    /// whose events are (seconds, method name) pairs.
    /// </summary>
    static GameObject Effect(BlockCtr block, string name, params (float time, string method)[] events)
    {
        GameObject effect = Child(block.gameObject, name);
        effect.AddComponent<animaCtr>().blockCtr = block;
        effect.AddComponent<Animation>().events.AddRange(events);
        effect.SetActive(false);
        return effect;
    }

    public static void Frames(float seconds)
    {
        // 30 frames a second, rounded: 0.5 s gives 15 steps of 1/30 s, and 0.01 s gives none.
        for (int i = 0; i < Mathf.RoundToInt(seconds * 30); i++)
            EngineLoop.Step(1f / 30);
    }

    /// <summary>
    /// Runs one command, then 1 s of frames: click NAME, drag SLOT X Y, call NAME METHOD, wait S.
    /// </summary>
    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Looked up by name for click and call; for drag the second word is a slot number and this
        // lookup goes unused.
        GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        switch (words.FirstOrDefault())
        {
            // Each case's when clause checks its input; a known command that fails it falls
            // through to the shared error case further down.
            case "click" when target?.GetComponent<IPointerClickHandler>() != null:
                target.GetComponent<IPointerClickHandler>().OnPointerClick(new PointerEventData());
                break;
            case "call" when target != null && words.Length == 3:
                target.SendMessage(words[2]);
                break;
            case "drag" when words.Length == 4 && int.TryParse(words[1], out int slot) && slot >= 0 && slot < 3
                && PreSquare.instance.squares[slot] != null:
                SquareCtr piece = PreSquare.instance.squares[slot];
                var data = new PointerEventData { position = new Vector2(float.Parse(words[2]), float.Parse(words[3])) };
                // Begin, drag and end in this order: OnDrag needs the shadow that OnBeginDrag
                // creates, and OnEndDrag places at the row and column that OnDrag worked out from
                // the point.
                piece.OnBeginDrag(data);
                piece.OnDrag(data);
                piece.OnEndDrag(data);
                break;
            // This adds to the one second every command runs, so wait 2 advances 3 s, 90 frames.
            case "wait" when words.Length == 2 && float.TryParse(words[1], out float seconds):
                Frames(seconds);
                break;
            // Reached when click, call or drag failed its check: no object found, no click
            // handler, a wrong word count or an empty slot.
            case "click":
            case "call":
            case "drag":
                Console.WriteLine("no such active object or piece: " + line);
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
        // Every command, unknown ones too, is followed by one second of frames, so clip events and
        // the 2 s toast move on.
        Frames(1);
    }

    /// <summary>What the screen shows: score, best, view, board, tray, buttons, toast, game over.</summary>
    public static string Screen()
    {
        var screen = new StringBuilder();
        // The best score comes from PlayerPrefs under the key maxSocre, which Load keeps; the
        // field of view prints with up to two decimals, so 60 shows as 60.
        screen.AppendLine("score " + GameObject.Find("Score").GetComponent<Text>().text + "  best " + PlayerPrefs.GetInt("maxSocre")
            + "  fov " + GameObject.Find("Main Camera").GetComponent<Camera>().fieldOfView.ToString("0.##"));
        // Empty cells keep char 0 and print as a dot.
        char[,] cells = new char[8, 8];
        Transform board = GameHelp.instance.transform;
        for (int i = 0; i < board.childCount; i++)
        {
            BlockCtr cell = board.GetChild(i).GetComponent<BlockCtr>();
            // Released cells go inactive but stay children of the board, so only active, filled
            // BlockCtr children count; row is -y/94 and column x/94, so a cell at (188, -282)
            // lands at row 3, column 2, shown as B for a negative type or else its type digit.
            if (cell != null && cell.gameObject.activeSelf && cell.isBlock)
                cells[Mathf.RoundToInt(-cell.transform.localPosition.y / 94), Mathf.RoundToInt(cell.transform.localPosition.x / 94)] = cell.type < 0 ? 'B' : (char)('0' + cell.type);
        }
        for (int i = 0; i < 8; i++)
            screen.AppendLine(string.Concat(Enumerable.Range(0, 8).Select(j => cells[i, j] == 0 ? '.' : cells[i, j])));
        for (int k = 0; k < 3; k++)
        {
            // An empty slot prints -; otherwise each shape row in order, # for a filled spot, so
            // shape 11/1. prints ## #.
            BlockCtr[,] map = PreSquare.instance.squares[k]?.map;
            screen.AppendLine("slot " + k + ": " + (map == null ? "-" : string.Join(" ", Enumerable.Range(0, map.GetLength(0))
                .Select(i => string.Concat(Enumerable.Range(0, map.GetLength(1)).Select(j => map[i, j].isBlock ? '#' : '.'))))));
        }
        foreach (dynamic button in buttons)
            screen.AppendLine(button.gameObject.name + ": " + (button.canClick ? "can click" : "can't click") + ", free " + button.canClickNum);
        string toast = GameObject.Find("Toast").GetComponent<Text>().text;
        // The toast line appears only while its text is set; ToastCtr blanks it 2 s after a
        // message.
        if (toast != "")
            screen.AppendLine("toast: " + toast);
        if (gameOver.activeSelf)
            screen.AppendLine("GAME OVER");
        return screen.ToString();
    }
}
