/*
 * Plays music, stingers and impact sounds through three AudioSources that Start adds to this
 * object, and ties pausing to the music pitch. Pause tweens the music pitch to zero over half a
 * second while Update copies that pitch into Time.timeScale, so gameplay slows in step with the
 * music; Unpause tweens pitch back to 1 and resets timeScale. Callers reach it through Instance,
 * which finds and caches the scene's AudioManager.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{

    private static AudioManager instance;
    private AudioSource musicSource;
    public AudioClip musicIntro;

    private AudioSource stingerSource;
    public AudioClip[] stingerClips;
    public AudioClip introStinger;
    public AudioClip finalStinger;

    private AudioSource impactSource;
    public AudioClip[] impactClips;
    public AudioClip[] bigImpactClips;

    private bool isPaused = false;

    private AudioManager() { }

    public static AudioManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(AudioManager)) as AudioManager;
            }

            return instance;
        }
    }

	// Use this for initialization
	void Start () 
    {
        impactSource = gameObject.AddComponent<AudioSource>();
        stingerSource = gameObject.AddComponent<AudioSource>();
        musicSource = gameObject.AddComponent<AudioSource>();

        musicSource.loop = true;
        musicSource.clip = musicIntro;
        musicSource.volume = 0.7f;
        musicSource.Play();

        stingerSource.clip = introStinger;
        stingerSource.Play();
	}
	
    public void Pause()
    {
        isPaused = true;
        // Time.timeScale is not set here; Update follows the pitch as it falls.
        iTween.AudioTo(gameObject, iTween.Hash("pitch", 0f, "time", 0.5f, "audiosource", musicSource));
    }

    public void Unpause()
    {
        isPaused = false;
        iTween.AudioTo(gameObject, iTween.Hash("pitch", 1f, "time", 0.05f, "audiosource", musicSource));
        Time.timeScale = 1f;
    }

    public void WarpAudio(float warpAmount)
    {
        if(!isPaused)
        {
            // A warp of -0.02 gives pitch and volume 0.98; calls are ignored while paused so they
            // don't fight the pause tween.
            musicSource.pitch = warpAmount + 1;
            musicSource.volume = musicSource.pitch;
            stingerSource.pitch = musicSource.pitch; 
        }
    }

    void Update(){
        if(isPaused)
        {
            Time.timeScale = musicSource.pitch;
            stingerSource.pitch= musicSource.pitch;
        }
    }

    public void PlayStinger()
    {
        // A random stinger never cuts off one already playing, whereas PlayFinalStinger always
        // does.
        if (!stingerSource.isPlaying)
        {
            stingerSource.clip = stingerClips[Random.Range(0, stingerClips.Length)];
            stingerSource.Play();
        }
    }

    public void PlayFinalStinger()
    {
        stingerSource.clip = finalStinger;
        stingerSource.Play();
    }

    public void PlayImpactSFX(float impactVolume)
    {
        // Both impact methods share one source, so a new impact stops the previous one.
        impactSource.clip = impactClips[Random.Range(0, impactClips.Length)];
        impactSource.volume = impactVolume;
        impactSource.Play();
    }

    public void PlayBigImpactSFX(float impactVolume)
    {
        impactSource.clip = bigImpactClips[Random.Range(0, bigImpactClips.Length)];
        impactSource.volume = impactVolume;
        impactSource.Play();
    }
}
