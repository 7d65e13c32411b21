/*
 * Plays each game sound once through PlayOneShot on the AudioSource of its own object, so a new
 * clip does not stop one that is already playing. Awake stores the component in instance for other
 * code to call, and the music lives on child 0.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sounds on this object's AudioSource; child 0 holds the music.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance { get; set; }

    public AudioClip clipTouch;
    public AudioClip clipDemonExplode;
    public AudioClip clipNewRecord;
    public AudioClip clipGameover;
    public AudioClip clipVictory;

    private void Awake()
    {
        instance = this;
    }

    void play(AudioClip clip)
    {
        GetComponent<AudioSource>().PlayOneShot(clip);
    }

    public void soundTouch()
    {
        play(clipTouch);
    }

    public void soundDemonExplode()
    {
        play(clipDemonExplode);
    }

    public void soundNewRecord()
    {
        play(clipNewRecord);
    }

    public void soundGameover()
    {
        play(clipGameover);
    }

    public void soundVictory()
    {
        play(clipVictory);
    }
}
