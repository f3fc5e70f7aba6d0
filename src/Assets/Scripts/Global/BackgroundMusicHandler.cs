/*
 * Keeps one music player alive across scene loads and starts a track by index, but only when
 * EntryExitDialogHandler.mIsSoundEnable allows it. The static mIsMusic records whether music was
 * last started or stopped here.
 */
using UnityEngine;

public class BackgroundMusicHandler : MonoBehaviour
{
    public static bool mIsMusic = false;
    public AudioClip[] _AudioClips;
    int mLastPlayedMusicIndex = -1;
    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    public bool IsPlaying()
    {
        return GetComponent<AudioSource>().isPlaying;
    }

    public void PlayBackgroundMusic(int aIndex, bool aIsLoop)
    {
        if (!EntryExitDialogHandler.mIsSoundEnable)
        {
            return;
        }
        // Example: with track 0 playing, a call for 2 stops it and plays 2, while a call for 0
        // returns without restarting. Any call also returns while something plays and no index has
        // been recorded yet.
        if (GetComponent<AudioSource>().isPlaying && mLastPlayedMusicIndex != -1 && mLastPlayedMusicIndex != aIndex)
        {
            GetComponent<AudioSource>().Stop();
        }
        else if (GetComponent<AudioSource>().isPlaying)
        {
            return;
        }
        mLastPlayedMusicIndex = aIndex;        
        GetComponent<AudioSource>().clip = _AudioClips[aIndex];
        GetComponent<AudioSource>().loop = aIsLoop;
        GetComponent<AudioSource>().Play();
        mIsMusic = true;
    }

    public void StopBackgroundMusic()
    {
        GetComponent<AudioSource>().Stop();
        mIsMusic = false;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
