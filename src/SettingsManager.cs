using UnityEngine;

/// <summary>
/// The game's sounds, played through this object's own AudioSources. It sits on the object named
/// "SettingPanel" and is reached as SettingsManager.Instance.
/// </summary>
public class SettingsManager : MonoBehaviour
{
    public static SettingsManager Instance;

    [Header("Sounds")]
    public AudioClip BtnClick;
    public AudioClip Drop;
    public AudioClip Reveal;
    public AudioClip LevelFinish;
    // Indexed by PlayParticleSnd, and by PlayAtOnce / PlayAtOnce1.
    public AudioClip[] ParticleSnds;
    public AudioClip[] OnceSnds;

    AudioSource effectSource, particleSource, onceSource, onceSource1;

    void Awake()
    {
        Instance = this;
        effectSource = gameObject.AddComponent<AudioSource>();
        particleSource = gameObject.AddComponent<AudioSource>();
        onceSource = gameObject.AddComponent<AudioSource>();
        onceSource1 = gameObject.AddComponent<AudioSource>();
    }

    public void BtnClickSnd() { Play(effectSource, BtnClick); }
    public void DropSnd() { Play(effectSource, Drop); }
    public void RevealSnd() { Play(effectSource, Reveal); }
    public void LevelFinishSnd() { Play(effectSource, LevelFinish); }
    public void PlayParticleSnd(int n) { Play(particleSource, Clip(ParticleSnds, n)); }
    // The two "at once" channels let two sounds overlap.
    public void PlayAtOnce(int n) { Play(onceSource, Clip(OnceSnds, n)); }
    public void PlayAtOnce1(int n) { Play(onceSource1, Clip(OnceSnds, n)); }

    public void StopSounds()
    {
        foreach (AudioSource source in GetComponents<AudioSource>())
            source.Stop();
    }

    static AudioClip Clip(AudioClip[] clips, int n)
    {
        return clips != null && n >= 0 && n < clips.Length ? clips[n] : null;
    }

    static void Play(AudioSource source, AudioClip clip)
    {
        source.clip = clip;
        source.Play();
    }
}
