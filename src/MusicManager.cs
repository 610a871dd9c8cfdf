using UnityEngine;

/// <summary>
/// Guarantees the AudioSource that Awake caches.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MusicManager : MonoBehaviour
{
    public AudioClip[] m_MusicClips;
    private AudioSource m_AudioSource;

    //Save for better performance 
    void Awake()
    {
        // Survives scene loads so music continues from menu into the game.
        DontDestroyOnLoad(gameObject);
        m_AudioSource = GetComponent<AudioSource>();
    }

    void Start()
    {
        PlayRandomMusicClip();
    }

    //When the clip stops playing this function is getting automatically invoked
    void OnMusicEnd()
    {
        //So we play the next random clip
        PlayRandomMusicClip();
    }

    //Pick random and play it (we use Invoke to call the function again afrer the length of playing clip)
    void PlayRandomMusicClip()
    {
        // m_MusicClips must be non-empty; the same clip can repeat back to back.
        m_AudioSource.clip = m_MusicClips[Random.Range(0, m_MusicClips.Length)];
        m_AudioSource.Play();
        // Invoke uses scaled time, so timeScale changes shift the next clip.
        Invoke("OnMusicEnd", m_AudioSource.clip.length);
    }
}
