using UnityEngine;

/// <summary>
/// Plays the sounds by id: SE for effects (9 is the button), BGM for the music.
/// </summary>
public class MusicCtrl : MonoBehaviour
{
    public static MusicCtrl Instance;
    public AudioSource SESource;
    public AudioSource BGMSource;
    public AudioClip[] SE;
    public AudioClip[] BGM;

    void Awake()
    {
        Instance = this;
    }

    public void Play(int id, bool loop)
    {
        SESource.clip = SE[id];
        SESource.loop = loop;
        SESource.Play();
    }

    public void PlayBGM(int id)
    {
        BGMSource.clip = BGM[id];
        BGMSource.loop = true;
        BGMSource.Play();
    }

    public void StopBGM()
    {
        BGMSource.Stop();
    }
}
