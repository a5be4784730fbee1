/*
 * Plays a random clip from one of eight serialized clip arrays through the AudioSource on the same
 * object, with one private method per sound.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    [SerializeField]
    AudioClip[] footStepSounds;

    [SerializeField]
    AudioClip[] footStepRunSounds;

    [SerializeField]
    AudioClip[] swordSlashSounds;

    [SerializeField]
    AudioClip[] arrowSounds;

    [SerializeField]
    AudioClip[] chopSounds;

    [SerializeField]
    AudioClip[] hammerSounds;

    [SerializeField]
    AudioClip[] pickaxeSounds;

    [SerializeField]
    AudioClip[] plantTreeSounds;

    AudioSource source;

    private void Awake()
    {
        source = GetComponent<AudioSource>();
    }

    /// <summary>
    /// None of these methods is called inside this class. Unity can still reach private methods by
    /// name, for example from animation events, so renaming one breaks such callers without a
    /// compile error.
    /// </summary>
    private void FootStep()
    {
        AudioClip clip = GetRandomClip(footStepSounds);
        source.PlayOneShot(clip);
    }

    private void FootStepRun()
    {
        AudioClip clip = GetRandomClip(footStepRunSounds);
        source.PlayOneShot(clip);
    }

    private void SwordSlash()
    {
        AudioClip clip = GetRandomClip(swordSlashSounds);
        source.PlayOneShot(clip);
    }
    private void ShootArrow()
    {
        AudioClip clip = GetRandomClip(arrowSounds);
        source.PlayOneShot(clip);
    }
    private void Chop()
    {
        AudioClip clip = GetRandomClip(chopSounds);
        source.PlayOneShot(clip);
    }
    private void Hammering()
    {
        AudioClip clip = GetRandomClip(hammerSounds);
        source.PlayOneShot(clip);
    }
    private void Pickaxeing()
    {
        AudioClip clip = GetRandomClip(pickaxeSounds);
        source.PlayOneShot(clip);
    }
    private void PlantTree()
    {
        AudioClip clip = GetRandomClip(plantTreeSounds);
        source.PlayOneShot(clip);
    }

    private AudioClip GetRandomClip(AudioClip[] clips)
    {
        // The integer Random.Range excludes its maximum, so any index from 0 to Length - 1 can
        // come up; an empty array makes index 0 out of range.
        return clips[Random.Range(0, clips.Length)];
    }
}
