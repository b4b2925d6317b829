/*
 * Runs one round of a memory game. Start finds six position images and the rune sprites, then
 * GenerateSequence picks NoteCount random letters A to E and puts each letter's sprite on its
 * position. Update shows one rune per TimeDelay and hides each again after about TimeAlloted,
 * while ButtonPress checks each pressed letter against the sequence in order. A wrong press marks
 * a loss and the last correct press a win; either starts a 0.7 second wait, after which Update
 * loads NextLevel or the GameLoss scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Game_Manager : MonoBehaviour {

    /// <summary>
    /// Number of runes in the round; must be at most six, since each rune is placed on the position
    /// with the same index.
    /// </summary>
    public int NoteCount;
    List<char> Notes;
    /// <summary>
    /// Index in Notes of the letter the next press must match.
    /// </summary>
    int BufferSlot;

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

    // Use this for initialization
    void Start () {

        RunePositions = new GameObject[6];
        RunePositions[0] = GameObject.Find("Position1");
        RunePositions[1] = GameObject.Find("Position2");
        RunePositions[2] = GameObject.Find("Position3");
        RunePositions[3] = GameObject.Find("Position4");
        RunePositions[4] = GameObject.Find("Position5");
        RunePositions[5] = GameObject.Find("Position6");

        GameObject SpriteSource = GameObject.Find("Sprites");
        SpriteStorage UsedSprites = SpriteSource.GetComponent<SpriteStorage>();
        SpriteList = UsedSprites.Runes;

        // Needs RunePositions and SpriteList set above, as it writes sprites onto the positions.
        GenerateSequence();

        for(int i = 0; i < NoteCount; i++)
        {
            print(i + " " + Notes[i]);
        }

        CurrentRuneImage = RunePositions[0].GetComponent<Image>();
    }

    void GenerateSequence()
    {
        Notes = new List<char>(NoteCount);

        for (int i = 0; i < NoteCount; i++)
        {
            Random.InitState(Random.Range(0, 1000000));
            // Range with int arguments excludes the maximum, so n is 1 to 5, mapped to letters A
            // to E and sprites 0 to 4.
            int n = Random.Range(1, 6);
            if (n == 1)
            {
                Notes.Insert(i, 'A');
                CurrentRuneImage = RunePositions[i].GetComponent<Image>();
                CurrentRuneImage.sprite = SpriteList[0];
            }
            if (n == 2)
            {
                Notes.Insert(i, 'B');
                CurrentRuneImage = RunePositions[i].GetComponent<Image>();
                CurrentRuneImage.sprite = SpriteList[1];
            }
            if (n == 3)
            {   
                Notes.Insert(i, 'C');
                CurrentRuneImage = RunePositions[i].GetComponent<Image>();
                CurrentRuneImage.sprite = SpriteList[2];
            }
            if (n == 4)
            {
                Notes.Insert(i, 'D');
                CurrentRuneImage = RunePositions[i].GetComponent<Image>();
                CurrentRuneImage.sprite = SpriteList[3];
            }
            if (n == 5)
            {
                Notes.Insert(i, 'E');
                CurrentRuneImage = RunePositions[i].GetComponent<Image>();
                CurrentRuneImage.sprite = SpriteList[4];
            }
        }
    }

    public void ButtonPress(string Note)
    {
        // Only the first character of Note is compared, so Note must not be empty.
        if (Notes[BufferSlot] == Note[0])
        {
            if (BufferSlot == NoteCount - 1)
            {
                print("WINNER");
                GameWon = true;
                FadeOutTime = Time.fixedTime;
            }
            else
            {
                BufferSlot += 1;     
            }
        }
        else if (GameWon == false)
        {
            print("LOSER");
            GameLost = true;
            FadeOutTime = Time.fixedTime;
        }
    }

    // Update is called once per frame
    void Update () {

        if (RunesAppeared < NoteCount)
        {
            AppearTimer += Time.deltaTime;
            // The first rune shows on the first frame (floor of a small time is 0, and 0 >= 0);
            // with TimeDelay 1 the rune at index k shows once the timer reaches k seconds, at most
            // one per frame.
            if (Mathf.Floor(AppearTimer / TimeDelay) >= RunesAppeared)
            {
                CurrentRuneImage = RunePositions[RunesAppeared].GetComponent<Image>();
                CurrentRuneImage.color = new Color(255f, 255f, 255f, 255f);
                RunesAppeared += 1;
            }
        }

        if (RunesDisappeared < NoteCount)
        {
            DisappearTimer += Time.deltaTime;
            // Hiding lags showing by TimeAlloted / TimeDelay steps: with TimeDelay 1 and
            // TimeAlloted 3, rune 0 hides at 3 s and rune 1 at 4 s, so each stays visible about 3
            // s.
            if (Mathf.Floor(DisappearTimer / TimeDelay) - (TimeAlloted / TimeDelay) >= RunesDisappeared)
            {
                CurrentRuneImage = RunePositions[RunesDisappeared].GetComponent<Image>();
                CurrentRuneImage.color = new Color(255f, 255f, 255f, 0f);
                RunesDisappeared += 1;
            }
        }

        // FadeOutTime is taken from Time.fixedTime, so the scene change comes FadeOutDelay seconds
        // after the deciding press.
        if (GameWon && (Time.fixedTime >= FadeOutTime + FadeOutDelay))
        {
            SceneManager.LoadScene(NextLevel);
        }

        if (GameLost && (Time.fixedTime >= FadeOutTime + FadeOutDelay))
        {
            SceneManager.LoadScene("GameLoss");
        }
    }
}
