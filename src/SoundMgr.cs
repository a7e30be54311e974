/*
 * Each of the four public play methods passes its clip to Play, which takes a SoundEffect from the
 * pool built from soundEffectTemp in Awake; SoundEffect returns itself to that same pool when
 * done.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sounds through a pool of SoundEffects, only while the player has sound on.
/// </summary>
public class SoundMgr : MonoBehaviour
{
    public static SoundMgr Instance = null;

    public SoundEffect soundEffectTemp;

    public AudioClip landClip;
    public AudioClip perfectClip;
    public AudioClip buttonClip;
    public AudioClip rewardClip;

    private SoundEffectPool soundEffectPool;

    void Awake()
    {
        Instance = this;
        soundEffectPool = new SoundEffectPool(soundEffectTemp, 5);
    }

    public SoundEffectPool GetSoundEffectPool()
    {
        return soundEffectPool;
    }

    public void PlayLandSound() { Play(landClip); }
    public void PlayPerfectSound() { Play(perfectClip); }
    public void PlayButtonSound() { Play(buttonClip); }
    public void PlayRewardSound() { Play(rewardClip); }

    void Play(AudioClip clip)
    {
        // With sound off nothing is taken from the pool, so no object is activated.
        if (UserData.HasSound())
        {
            soundEffectPool.GetOne().Play(clip);
        }
    }
}
