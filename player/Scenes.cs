// Builds each scene's objects in code, as its scene file would hold them, with the inspector values set
// on the scripts' public fields. The scenes themselves are not written.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The letters name both the placeholder sprites and the rune buttons, so a button's name is
    /// the letter it passes to the manager's ButtonPress.
    /// </summary>
    static readonly string[] Letters = { "A", "B", "C", "D", "E" };

    public static List<GameObject> Build(string name)
    {
        switch (name)
        {
            case "GameStart":
                // Each tuple is a button name and the scene its click loads; Level1 is reached
                // from both BeginButton and NormalButton.
                List<GameObject> start = Menu(("BeginButton", "Level1"), ("NormalButton", "Level1"), ("EndlessButton", "Endless"));
                start.Add(new GameObject("EndlessMode", new EndlessMode()));
                start.Add(new GameObject("Highscores", new Text(), new HighScoreHandler()));
                return start;
            // The normal levels chain Level1, Level2, Level3 and then GameWin, with 3, 4 and 6
            // notes over six rune slots.
            case "Level1": return Level(3, "Level2");
            case "Level2": return Level(4, "Level3");
            case "Level3": return Level(6, "GameWin");
            case "Endless":
                Game_Manager_Endless endless = new Game_Manager_Endless { TimeAlloted = 2, TimeDelay = 1, NextLevel = "GameWin" };
                return Runes(new GameObject("GameManager", endless), 4, endless.ButtonPress);
            case "GameWin":
                List<GameObject> win = Menu(("MenuButton", "GameStart"));
                win.Add(new GameObject("EndlessMode", new EndlessMode()));
                return win;
            case "GameLoss": return Menu(("MenuButton", "GameStart"));
            // An unknown name throws here, and Engine.Load passes that on to its caller.
            default: throw new ArgumentException("No scene " + name);
        }
    }

    static List<GameObject> Level(int noteCount, string nextLevel)
    {
        Game_Manager manager = new Game_Manager { NoteCount = noteCount, TimeAlloted = 2, TimeDelay = 0.5f, NextLevel = nextLevel };
        return Runes(new GameObject("GameManager", manager), 6, manager.ButtonPress);
    }

    // Transparent rune slots, the blank placeholder sprites A..E, and a button for each letter.
    static List<GameObject> Runes(GameObject manager, int positions, Action<string> buttonPress)
    {
        // Sprites are built afresh for each scene, so a slot's sprite can be matched to its letter
        // by its index in Runes.
        Sprite[] sprites = Letters.Select(letter => new Sprite { name = letter }).ToArray();
        List<GameObject> objects = new List<GameObject> { manager, new GameObject("Sprites", new SpriteStorage { Runes = sprites }) };
        // Slots are added in order from Position1 upward, and the console screen lists runes in
        // that same list order.
        for (int i = 1; i <= positions; i++)
        {
            // An alpha of 0 marks a hidden slot; the console prints it as an underscore.
            objects.Add(new GameObject("Position" + i, new Image { color = new Color(255f, 255f, 255f, 0f) }));
        }
        objects.AddRange(Letters.Select(letter => new GameObject(letter, new Button { onClick = () => buttonPress(letter) })));
        return objects;
    }

    static List<GameObject> Menu(params (string button, string scene)[] buttons)
    {
        ButtonHandler handler = new ButtonHandler();
        List<GameObject> objects = new List<GameObject> { new GameObject("ButtonHandler", handler) };
        // All of a menu's buttons share one ButtonHandler, each calling it with its own scene.
        objects.AddRange(buttons.Select(b => new GameObject(b.button, new Button { onClick = () => handler.NewGameButtonHandler(b.scene) })));
        return objects;
    }
}
