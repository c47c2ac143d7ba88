/*
 * Keeps one music player alive across scene loads and lets other scripts use it through the static
 * instance to play looping music or one-shot effects. Every method relies on the AudioSource that
 * Awake caches on the surviving object.
 */
using UnityEngine;

public class BGMusic : MonoBehaviour
{
    public static BGMusic instance;
    private AudioSource audioSource;
    [SerializeField] private AudioClip audioClip;
    // Start is called before the first frame update
    void Start()
    {
        PlayMusic(audioClip);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void Awake()
    {
        // The first object to wake claims instance and survives loads. A copy that arrives with a
        // reloaded scene destroys itself, so only one player remains.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            audioSource = GetComponent<AudioSource>();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void StopMusic()
    {
        if (audioSource.isPlaying)
        {
        audioSource.Stop();
        }
    }

    public void playSFX(AudioClip clip)
    {
       // Each call adds another AudioSource component to this persistent object, so the number of
       // components grows by one per effect played.
       AudioSource sfx = gameObject.AddComponent<AudioSource>();
        sfx.PlayOneShot(clip);
    }

    public void playSFXVolume(AudioClip clip, float volume)
    {
        AudioSource sfxVol = gameObject.AddComponent<AudioSource>();
        sfxVol.volume = volume;
       sfxVol.PlayOneShot(clip);

    }

    /// <summary>
    /// This plays on audioSource, so StopMusic and the two-argument overload reach it.
    /// </summary>
    public void PlayMusic(AudioClip audioclip)
    {
        audioSource.clip = audioclip;
        audioSource.Play();
        // The two-argument overload never sets loop, so it keeps whatever value this method last
        // gave it.
        audioSource.loop = true;

    }

    public void PlayMusic(AudioClip clip, float volume)
    {
        if (audioSource.isPlaying)
        {
        audioSource.Stop();
        }
        
        audioSource.clip = clip;
        audioSource.volume = volume;
        audioSource.Play();
    }

}
