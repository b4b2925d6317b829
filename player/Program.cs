// The console player: does the Unity engine's part and no more. It builds the scenes, runs a frame
// every few tens of milliseconds in real time, hands each typed button name on as that button's click
// and prints the screen as text whenever it changes. The end of input ends it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

BlockingCollection<string> clicks = new BlockingCollection<string>();
new Thread(() =>
{
    string line;
    while ((line = Console.ReadLine()) != null)
    {
        clicks.Add(line.Trim());
    }
    clicks.CompleteAdding();
}) { IsBackground = true }.Start();

Engine.BuildScene = Scenes.Build;
Engine.Load("GameStart");
Stopwatch clock = Stopwatch.StartNew();
string shown = null;
while (!clicks.IsCompleted)
{
    while (clicks.TryTake(out string name))
    {
        if (!Engine.Click(name))
        {
            Console.WriteLine("No button " + name + " is shown.");
        }
    }
    string scene = SceneManager.GetActiveScene().name;
    Engine.Frame((float)clock.Elapsed.TotalSeconds);
    clock.Restart();
    string screen = Screen();
    // A scene loaded at the end of this frame is shown once its Start has run in the next.
    if (screen != shown && scene == SceneManager.GetActiveScene().name)
    {
        Console.WriteLine(shown = screen);
    }
    Thread.Sleep(20);
}

// The scene's name, the buttons shown, each rune slot (its letter while not transparent) and each text.
static string Screen()
{
    List<GameObject> active = Engine.Objects.Where(o => o.activeSelf).ToList();
    List<string> lines = new List<string> { "== " + SceneManager.GetActiveScene().name + " ==" };
    lines.Add("Buttons: " + string.Join(" ", active.Where(o => o.GetComponent<Button>() != null).Select(o => o.name)));
    List<Image> slots = active.Select(o => o.GetComponent<Image>()).Where(image => image != null).ToList();
    if (slots.Count > 0)
    {
        lines.Add("Runes: " + string.Join(" ", slots.Select(image => image.color.a > 0 ? image.sprite.name : "_")));
    }
    lines.AddRange(active.Select(o => o.GetComponent<Text>()).Where(text => text != null).Select(text => text.text));
    return string.Join("\n", lines);
}
