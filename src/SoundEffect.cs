/*
 * One pooled sound player: Play makes it active and starts the clip, and Update sends it back,
 * inactive, to SoundMgr's pool once the source has stopped.
 */
using UnityEngine;

public class SoundEffect : MonoBehaviour
{
    public AudioSource audioSource;

    bool isPlaying = false;

    void Update()
    {
        // Recycles once, on the first frame after the clip ends.
        if (isPlaying && !audioSource.isPlaying)
        {
            isPlaying = false;
            gameObject.SetActive(false);
            SoundMgr.Instance.GetSoundEffectPool().RecycleObject(gameObject);
        }
    }

    public void Play(AudioClip clip)
    {
        gameObject.SetActive(true);
        audioSource.clip = clip;
        audioSource.Play();
        isPlaying = true;
    }
}
