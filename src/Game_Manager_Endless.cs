/*
 * Runs an endless variant of the memory game on four positions that are reused in turn. Start
 * draws the first four random letters; each time Update reveals a rune, it puts that letter's
 * sprite on its position and appends one more random letter, so the sequence stays four ahead of
 * what is shown. ButtonPress checks presses in order as in the normal mode, and a correct press on
 * the last of NoteCount runes wins. When the game ends, Update records the score in a five-entry
 * high-score table in PlayerPrefs before loading the next scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Game_Manager_Endless : MonoBehaviour {

    /// <summary>
    /// A correct press at index NoteCount - 1 (99) is the winning one.
    /// </summary>
    int NoteCount = 100;
    List<char> Notes;
    int BufferSlot;
    /// <summary>
    /// Index of the last letter in Notes; equals Notes.Count - 1 after Start and after each reveal.
    /// </summary>
    int FilledSlots;

    Image CurrentRuneImage;

    public float TimeAlloted;
    public float TimeDelay;
    float AppearTimer;
    float DisappearTimer;

    float FadeOutDelay = 0.7f;
    float FadeOutTime;

    int RunesAppeared;
    int RunesDisappeared;

    bool GameWon;
    bool GameLost;

    GameObject[] RunePositions;

    Sprite[] SpriteList;

    public string NextLevel;

    void Start()
    {
        RunePositions = new GameObject[4];
        RunePositions[0] = GameObject.Find("Position1");
        RunePositions[1] = GameObject.Find("Position2");
        RunePositions[2] = GameObject.Find("Position3");
        RunePositions[3] = GameObject.Find("Position4");

        GameObject SpriteSource = GameObject.Find("Sprites");
        SpriteStorage UsedSprites = SpriteSource.GetComponent<SpriteStorage>();
        SpriteList = UsedSprites.Runes;

        Notes = new List<char>(NoteCount);

        for (int i = 0; i < 4; i++)
        {
            Random.InitState(Random.Range(0, 1000000));
            int n = Random.Range(1, 6);
            if (n == 1)
            {
                Notes.Insert(i, 'A');
            }
            if (n == 2)
            {
                Notes.Insert(i, 'B');
            }
            if (n == 3)
            {
                Notes.Insert(i, 'C');
            }
            if (n == 4)
            {
                Notes.Insert(i, 'D');
            }
            if (n == 5)
            {
                Notes.Insert(i, 'E');
            }
        }

        // Last filled index after the four draws above; Update inserts each new letter one past
        // it.
        FilledSlots = 3;

        for (int i = 0; i < 4; i++)
        {
            print(i + " " + Notes[i]);
        }
        
    }

    /// <summary>
    /// Only the first character of ButtonInput is compared, so it must not be empty.
    /// </summary>
    public void ButtonPress(string ButtonInput)
    {
        if ((Notes[BufferSlot] == ButtonInput[0]) && (GameLost == false))
        {
            // GameWon and GameLost keep presses after the deciding one from restarting the fade timer
            // or moving the score.
            if ((BufferSlot == NoteCount - 1) && (GameWon == false))
            {
                print("WINNER");
                GameWon = true;
                FadeOutTime = Time.fixedTime;
            }
            else if (GameWon == false)
            {
                BufferSlot += 1;
            }
        }
        else if ((GameLost == false) && (GameWon == false))
        {
            print("LOSER");
            GameLost = true;
            FadeOutTime = Time.fixedTime;
        }
    }

    void Update () {

        // Revealing and hiding stop once the game is lost but go on after a win until the scene
        // changes.
        if (GameLost == false)
        {
            AppearTimer += Time.deltaTime;
            // Strictly greater, so unlike the normal mode the first rune shows only after one
            // TimeDelay: with TimeDelay 1, rune k shows once the timer reaches k + 1 seconds.
            if (Mathf.Floor(AppearTimer / TimeDelay) > RunesAppeared)
            {
                if (Notes[RunesAppeared] == 'A')
                {
                    // Runes cycle through the four positions by index mod 4, so rune 4 reuses
                    // position 0.
                    CurrentRuneImage = RunePositions[RunesAppeared % 4].GetComponent<Image>();
                    CurrentRuneImage.sprite = SpriteList[0];
                }
                if (Notes[RunesAppeared] == 'B')
                {
                    CurrentRuneImage = RunePositions[RunesAppeared % 4].GetComponent<Image>();
                    CurrentRuneImage.sprite = SpriteList[1];
                }
                if (Notes[RunesAppeared] == 'C')
                {
                    CurrentRuneImage = RunePositions[RunesAppeared % 4].GetComponent<Image>();
                    CurrentRuneImage.sprite = SpriteList[2];
                }
                if (Notes[RunesAppeared] == 'D')
                {
                    CurrentRuneImage = RunePositions[RunesAppeared % 4].GetComponent<Image>();
                    CurrentRuneImage.sprite = SpriteList[3];
                }
                if (Notes[RunesAppeared] == 'E')
                {
                    CurrentRuneImage = RunePositions[RunesAppeared % 4].GetComponent<Image>();
                    CurrentRuneImage.sprite = SpriteList[4];
                }
                CurrentRuneImage.color = new Color(255f, 255f, 255f, 255f);
                RunesAppeared += 1;
                // Inserting at FilledSlots, which now equals Notes.Count, appends; four unshown
                // letters stay ahead, so Notes[RunesAppeared] always exists on the next reveal.
                FilledSlots += 1;
                // Range(1, 6) gives 1 to 5, mapped to A to E as in Start.
                int n = Random.Range(1, 6);
                if (n == 1)
                {
                    Notes.Insert(FilledSlots, 'A');
                    print(FilledSlots + " " + Notes[FilledSlots]);
                }
                if (n == 2)
                {
                    Notes.Insert(FilledSlots, 'B');
                    print(FilledSlots + " " + Notes[FilledSlots]);
                }
                if (n == 3)
                {
                    Notes.Insert(FilledSlots, 'C');
                    print(FilledSlots + " " + Notes[FilledSlots]);
                }
                if (n == 4)
                {
                    Notes.Insert(FilledSlots, 'D');
                    print(FilledSlots + " " + Notes[FilledSlots]);
                }
                if (n == 5)
                {
                    Notes.Insert(FilledSlots, 'E');
                    print(FilledSlots + " " + Notes[FilledSlots]);
                }
            }
        }

        if (GameLost == false)
        { 
            DisappearTimer += Time.deltaTime;
            // Same lag as the normal mode but measured against a later appearance: with TimeDelay
            // 1 and TimeAlloted 3, rune 0 shows at 1 s and hides at 3 s, so each rune is visible
            // about 2 s.
            if (Mathf.Floor(DisappearTimer / TimeDelay) - (TimeAlloted / TimeDelay) >= RunesDisappeared)
            { 
                CurrentRuneImage = RunePositions[RunesDisappeared % 4].GetComponent<Image>();
                CurrentRuneImage.color = new Color(255f, 255f, 255f, 0f);
                RunesDisappeared += 1;
            }
        }

        if (GameWon && (Time.fixedTime >= FadeOutTime + FadeOutDelay))
        {
            // Score is the count of correct runes: BufferSlot on a loss, one more on a win, as the winning
            // press does not advance it.
            UpdateHighScore(BufferSlot + 1);
            SceneManager.LoadScene(NextLevel);
        }

        if (GameLost && (Time.fixedTime >= FadeOutTime + FadeOutDelay))
        {
            UpdateHighScore(BufferSlot);
            SceneManager.LoadScene("GameLoss");
        }

    }

    /// <summary>
    /// Inserts Score into the descending top five stored as Score1 to Score5, carrying each
    /// displaced value down one place; the old Score5 value falls off. With 10, 8, 5, 3, 1 stored
    /// and Score 6, it passes 10 and 8, then leaves 10, 8, 6, 5, 3.
    /// </summary>
    void UpdateHighScore(int Score)
    {
        int Buffer;

        // Comparisons are strict, so a tie goes below the equal entry; missing keys read as 0, so
        // a score of 0 never enters the table.
        if (Score > PlayerPrefs.GetInt("Score1"))
        {
            Buffer = PlayerPrefs.GetInt("Score1");
            PlayerPrefs.SetInt("Score1", Score);
            Score = Buffer;
        }
        if (Score > PlayerPrefs.GetInt("Score2"))
        {
            Buffer = PlayerPrefs.GetInt("Score2");
            PlayerPrefs.SetInt("Score2", Score);
            Score = Buffer;
        }
        if (Score > PlayerPrefs.GetInt("Score3"))
        {
            Buffer = PlayerPrefs.GetInt("Score3");
            PlayerPrefs.SetInt("Score3", Score);
            Score = Buffer;
        }
        if (Score > PlayerPrefs.GetInt("Score4"))
        {
            Buffer = PlayerPrefs.GetInt("Score4");
            PlayerPrefs.SetInt("Score4", Score);
            Score = Buffer;
        }
        if (Score > PlayerPrefs.GetInt("Score5"))
        {
            Buffer = PlayerPrefs.GetInt("Score5");
            PlayerPrefs.SetInt("Score5", Score);
            Score = Buffer;
        }
    }
}
