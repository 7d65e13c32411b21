using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public static LevelManager instance { get; set; }

    public myLevel[] myLevelList;   // entry level - 1 holds that level's data

    private void Awake()
    {
        instance = this;
    }
}
