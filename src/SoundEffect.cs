using UnityEngine;

public class SoundEffect : MonoBehaviour
{
    public static SoundEffect instance { get; set; }

    public AudioSource Monster;     // the demons' sound, switched off when one shatters

    private void Awake()
    {
        instance = this;
    }
}
