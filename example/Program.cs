/*
 * Builds the first scene from a JSON settings file, then runs a single-threaded frame loop that
 * feeds console commands to EngineHost. A background thread only copies stdin lines into a
 * blocking queue and adds a final quit at end of input, so the main loop never waits on the
 * console. Each pass takes at most one command, and only once any pending wait has elapsed. It
 * then calls EngineHost.Frame with the real seconds since the previous frame and sleeps out the
 * rest of the frame budget. Run parses and dispatches one command, and turns any exception into an
 * error line instead of ending the loop.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host (what the Unity player does): loads the first scene, runs the frame loop (~30 fps) and takes typed input:
/// click PATH, type PATH TEXT, drag PATH DX DY, wait SECONDS, dump [PATH], quit (end of input = quit).
/// </summary>
public static class Program
{
    /// <summary>
    /// The first scene: GameRoot with GameDefine (settings from the file), the UI camera, the canvas UIRoot
    /// (CanvasScaler, UIScreenCanvasAdjustor) with its UI layers Layer0..Layer5, the TestDOTew image on it, and the
    /// WinnerSDK object that the platform's answers are sent to.
    /// </summary>
    public static GameRoot BuildScene(string settingsPath)
    {
        var root = new GameObject("GameRoot");
        // The root stays inactive until every child and reference below is in place, and is
        // switched on only at the end.
        root.SetActive(false);
        string settings = File.ReadAllText(settingsPath);
        GameRoot gameRoot = root.AddComponent<GameRoot>();
        // The same JSON fills both GameDefine and GameRoot; the assignment inside the call stores
        // the new GameDefine in constantDefine before it is populated.
        JsonConvert.PopulateObject(settings, gameRoot.constantDefine = root.AddComponent<GameDefine>());
        JsonConvert.PopulateObject(settings, gameRoot);

        var camera = new GameObject("UICamera");
        camera.transform.SetParent(root.transform, false);
        gameRoot.uiCamera = camera.AddComponent<Camera>();

        var canvas = new GameObject("UIRoot");
        canvas.transform.SetParent(root.transform, false);
        canvas.AddComponent<CanvasScaler>();
        canvas.AddComponent<UIScreenCanvasAdjustor>();
        gameRoot.uiRoot = (RectTransform)canvas.transform;
        gameRoot.uiRoot.sizeDelta = new Vector2(Screen.width, Screen.height);
        for (int i = 0; i < 6; i++)
            new GameObject("Layer" + i).transform.SetParent(canvas.transform, false);

        var test = new GameObject("TestDOTew");
        test.transform.SetParent(canvas.transform, false);
        test.AddComponent<TestDOTew>().image = test.AddComponent<Image>();

        new GameObject("WinnerSDK").AddComponent<SDK.WinnerSDK>();
        root.SetActive(true);
        return gameRoot;
    }

    public static void Main(string[] args)
    {
        BuildScene(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "settings.json"));
        var input = new BlockingCollection<string>();
        new Thread(() =>
        {
            for (string line; (line = Console.ReadLine()) != null;) input.Add(line);
            input.Add("quit");
        }) { IsBackground = true }.Start();

        Stopwatch clock = Stopwatch.StartNew();
        double last = 0, waitUntil = 0;
        while (true)
        {
            // A pending wait only holds back further commands; frames keep running until it ends.
            if (clock.Elapsed.TotalSeconds >= waitUntil && input.TryTake(out string command))
            {
                if (!Run(command, clock.Elapsed.TotalSeconds, ref waitUntil)) return;
            }
            double now = clock.Elapsed.TotalSeconds;
            EngineHost.Frame((float)(now - last));
            last = now;
            // targetFrameRate starts at -1, so the default is 30 fps, a budget of about 0.033 s
            // per frame.
            double frame = 1.0 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
            // Sleeps until the end of this frame's budget, counted from its start, or not at all
            // if the frame overran.
            Thread.Sleep(TimeSpan.FromSeconds(Math.Max(0, last + frame - clock.Elapsed.TotalSeconds)));
        }
    }

    static bool Run(string command, double now, ref double waitUntil)
    {
        // Splits into at most three parts, so the last keeps its spaces: "drag A/B 10 -5" gives
        // drag, A/B and "10 -5", which the drag case splits again.
        string[] w = command.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        try
        {
            switch (w[0])
            {
                // Takes everything after the five letters of click, so a click path may contain
                // spaces, unlike a type path.
                case "click": EngineHost.Click(command.Trim().Substring(5).Trim()); break;
                case "type": EngineHost.Type(w[1], w.Length > 2 ? w[2] : ""); break;
                case "drag":
                    string[] d = w[2].Split(' ');
                    EngineHost.Drag(w[1], float.Parse(d[0], CultureInfo.InvariantCulture), float.Parse(d[1], CultureInfo.InvariantCulture));
                    break;
                case "wait": waitUntil = now + double.Parse(w[1], CultureInfo.InvariantCulture); break;
                case "dump": Console.Write(EngineHost.Dump(w.Length > 1 ? command.Trim().Substring(4).Trim() : null)); break;
                case "quit": return false;
                default: Console.WriteLine("commands: click PATH | type PATH TEXT | drag PATH DX DY | wait SECONDS | dump [PATH] | quit"); break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.Message);
        }
        return true;
    }
}
