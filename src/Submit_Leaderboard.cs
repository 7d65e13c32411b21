using UnityEngine;

public class Submit_Leaderboard : MonoBehaviour
{
    public static Submit_Leaderboard instance { get; set; }

    public GameObject Panel_Input;  // name entry, opened on a new best

    private void Awake()
    {
        instance = this;
    }
}
