/*
 * Holds the rune sprites the game managers index 0 to 4 for letters A to E.
 */
using UnityEngine;

public class SpriteStorage : MonoBehaviour
{
    public Sprite[] Runes;
}
