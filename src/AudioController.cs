using UnityEngine;

/// <summary>
/// Plays the background music; backgroundMusic holds one clip per SoundToPlay value.
/// </summary>
public class AudioController : MonoBehaviour
{
    public enum SoundToPlay
    {
        MENU_BACKGROUND,
        MATCH_BACKGROUND
    }

    public AudioClip[] backgroundMusic;

    public void LoadBackgroundMusic(SoundToPlay sound)
    {
        AudioSource source = GetComponent<AudioSource>();
        if (backgroundMusic == null || (int)sound >= backgroundMusic.Length)
        {
            source.Stop();
            return;
        }
        source.clip = backgroundMusic[(int)sound];
        source.loop = true;
        source.Play();
    }
}
