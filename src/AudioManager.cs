/*
 * Plays looping background music and sound effects through a single AudioManager that persists
 * across scenes and is created on demand from a Resources prefab. The scene methods swap the clip
 * on the shared music source. The Play methods add an AudioSource to the given object on first use
 * and replay it on later calls. Each frame, Update copies Game.game.soundValue onto the music
 * source and onto the tracked button sources, unless the static StopMusic flag is set. FadeSound
 * sets that flag so Update does not overwrite its volume ramp, and World1Scene clears it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Looping music source: the scene methods change its clip, and Update and the fade drive its
    /// volume.
    /// </summary>
    public AudioSource source;
    /// <summary>
    /// Holds only the sources created by PlayButtonSound. Update keeps their volume in step and
    /// drops entries whose source has been destroyed.
    /// </summary>
    List<AudioSource> audios;
    private bool isFading = false;
    /// <summary>
    /// Static, so the flag outlives any one instance. While it is true, Update leaves every volume
    /// alone.
    /// </summary>
    private static bool stopMusic = false;
    private static int n_sounds_melee = 0;
    /// <summary>
    /// Lets MainScene skip a restart while the main music is already playing. The other scene
    /// methods clear it.
    /// </summary>
    private bool isInMain = false;

    public static bool StopMusic
    {
        get { return AudioManager.stopMusic; }
        set { AudioManager.stopMusic = value; }
    }


    private static AudioManager instance;

    public static AudioManager Instance
    {
        get
        {
            // Created lazily: the first access with no live instance loads the prefab, which must
            // carry an AudioManager component, and instantiates it.
            if (instance == null)
            {
                var obj = Instantiate(Resources.Load("Prefab/Music/Audio", typeof(GameObject))) as GameObject;
                instance = obj.GetComponent<AudioManager>();
            }

            return instance;
        }
    }

    void Awake()
    {
        // Any later copy, such as one placed in another scene, destroys itself so that only the
        // first instance keeps playing.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        // Keeps the instance and its music alive when scenes load.
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start()
    {
        source.loop = true;
        // Created in Start, so a call to PlayButtonSound only works once Start has run.
        audios = new List<AudioSource>();

    }

    // Update is called once per frame
    void Update()
    {

        if (!AudioManager.stopMusic && Game.game != null)
        {
            source.volume = Game.game.soundValue;
            // Walks backwards so that RemoveAt does not shift an unvisited entry into the current
            // index. A destroyed AudioSource compares equal to null in Unity.
            for (int i = audios.Count-1; i>=0; i--)
            {
                if(audios[i] != null)
                {
                    audios[i].volume = Game.game.soundValue;
                }
                else
                {
                    audios.RemoveAt(i);
                }
            }
        }
    }

    public void FadeSound()
    {
        // Fades out over 3 seconds.
        StartCoroutine(FadeSound(3.0f));
    }

    public void MainScene()
    {
        AudioClip[] clips = Resources.LoadAll<AudioClip>("Audio/Main");


        
        // If the main music is already playing, this call only leaves the flag set, so the track
        // does not restart. Otherwise playback starts 25 seconds into the first clip the folder
        // returns. An empty folder makes clips[0] throw.
        if (!isInMain)
        {
            source.clip = clips[0];
            source.time = 25;
            source.Play();
        }

        isInMain = true;
    }

    public void World1Scene()
    {
        AudioClip[] clips = Resources.LoadAll<AudioClip>("Audio/Game");
        isInMain = false;
        source.time = 0;
        source.clip = clips[0];
        // Clearing the flag lets Update take over the volume again after a fade.
        AudioManager.stopMusic = false;
        source.Play();
    }

    public void GameOverScene()
    {
        AudioClip[] clips = Resources.LoadAll<AudioClip>("Audio/Gameover");
        source.clip = clips[0];
        source.time = 0;
        isInMain = false;
        source.Play();

    }

    IEnumerator FadeSound(float fadeTime)
    {
        isFading = true;
        // The flag is set before the ramp starts so that Update stops resetting the volume every
        // frame.
        AudioManager.stopMusic = true; ;
        for (float t = fadeTime; t > 0.0; )
        {
            yield return null;
            t -= Time.deltaTime;
            // Volume falls linearly with the time left: 1.5 s into a 3 s fade with soundValue 0.8,
            // value is 0.5 and the volume is 0.4. The music keeps playing, and the flag stays set
            // until World1Scene clears it.
            float value = t / fadeTime;
            source.volume = value * Game.game.soundValue;
        }
        isFading = false;
    }

    public void PlayMeeleSound(GameObject obj)
    {
        var aSource = obj.GetComponent<AudioSource>();
        // The clip and volume are set only when the object has no AudioSource yet. An existing
        // source is replayed as it is, with whatever clip it already holds. When Game.game is
        // null, the new source keeps its default volume.
        if (aSource == null)
        {
            obj.AddComponent<AudioSource>();
            AudioClip sound = Resources.Load<AudioClip>("Audio/SFX/Sword2");
            obj.GetComponent<AudioSource>().clip = sound;
            if (Game.game != null)
            {
                obj.GetComponent<AudioSource>().volume = Game.game.soundValue;
            }
                
        }
        obj.GetComponent<AudioSource>().Play();

    }

    public void PlayRangerSound(GameObject obj)
    {
        var aSource = obj.GetComponent<AudioSource>();
        if (aSource == null)
        {
            obj.AddComponent<AudioSource>();
            AudioClip sound = Resources.Load<AudioClip>("Audio/SFX/Bow2");
            obj.GetComponent<AudioSource>().clip = sound;
            // Fixed at full volume and not added to audios, so later soundValue changes never
            // reach it.
            obj.GetComponent<AudioSource>().volume = 1;

        }
        obj.GetComponent<AudioSource>().Play();

    }

    public void PlayButtonSound(GameObject obj)
    {
        var aSource = obj.GetComponent<AudioSource>();
        if (aSource == null)
        {
            // The only Play method that registers its source, so button sounds follow later
            // soundValue changes.
            audios.Add(obj.AddComponent<AudioSource>());
            AudioClip sound = Resources.Load<AudioClip>("Audio/UI/button1");
            obj.GetComponent<AudioSource>().clip = sound;
            obj.GetComponent<AudioSource>().volume = Game.game.soundValue;

        }
        obj.GetComponent<AudioSource>().Play();
    }

    public void PlayGoldSound(GameObject obj)
    {
        var aSource = obj.GetComponent<AudioSource>();
        if (aSource == null)
        {
            obj.AddComponent<AudioSource>();
            AudioClip sound = Resources.Load<AudioClip>("Audio/SFX/coin");
            obj.GetComponent<AudioSource>().clip = sound;
            // The volume is read once here. The source is not tracked, so it keeps this volume
            // afterwards.
            obj.GetComponent<AudioSource>().volume = Game.game.soundValue;

        }
        obj.GetComponent<AudioSource>().Play();
    }
}
