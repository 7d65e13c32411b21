/*
 * Serializable per-level data: the level number, its obstacle prefabs and the background sprites
 * to pick from.
 */
using UnityEngine;

[System.Serializable]
public class myLevel
{
    public int level;
    public GameObject [] obstaclePrefab;
    public Sprite [] sprBG;
}
