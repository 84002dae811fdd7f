/*
 * Keeps one persistent audio object across scenes. The first SoundsManager to run Start becomes
 * the static instance, survives scene loads and starts its music source after 2 s; later copies
 * destroy themselves. The static Play methods return silently when no instance exists. Otherwise
 * they play their clip once on the first AudioSource found on the object. Some of them scale
 * volume by gameSound and some play at full scale, but both kinds go silent when SoundSet sets the
 * source volume to 0.
 */
using UnityEngine;

public class SoundsManager : MonoBehaviour {
    public static SoundsManager instance;
    public AudioClip Pick;
    public AudioClip LoadPanel;
    public AudioClip Put;
    public AudioClip KeySound;
    public AudioClip InvokeTool;
    public AudioClip OpenTool;
    public AudioClip Back;
    public AudioClip puzzleSolve;
    public AudioClip RealOpenDoor;
    public AudioClip Congratulations;
    public AudioClip Bubble;    //气泡
    public AudioClip magic;
    /// <summary>
    /// The music source used at startup; the play methods use GetComponent&lt;AudioSource&gt;(),
    /// which is this same source only when it is the first AudioSource on the object.
    /// </summary>
    public AudioSource audiosource;
    public AudioClip speaking;

    /// <summary>
    /// Passed as PlayOneShot's volume scale; SoundSet sets it to 0 or 1.
    /// </summary>
    public float gameSound = 1;  //音效声音大小

    void Start() {
        // Assigned in Start rather than Awake, so static play calls made from other objects' Awake
        // in the first scene find no instance and are dropped.
        if (instance == null) {
            instance = this;
        }
        // A duplicate brought in by a newly loaded scene is destroyed here, so only the first
        // instance's music keeps playing.
        if (instance != this) {
            Destroy(gameObject);
        }
        else {
            DontDestroyOnLoad(gameObject);
            audiosource.PlayDelayed(2);
        }
    }
    #region 处理音乐
    public void PauseMusic() {
        // Only checks that some instance exists, then pauses this object's own source.
        if (instance == null) {
            return;
        }

        this.GetComponent<AudioSource>().Pause();
    }

    public void PlayMusic() {
        if (instance == null) {
            return;
        }

        this.GetComponent<AudioSource>().Play();
    }
    #endregion
    #region use for sound playing 

    /// <summary>
    /// Plays at the default volume scale of 1, not gameSound.
    /// </summary>
    public static void Play_magic() {
        if (instance == null) {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(instance.magic);
    }
    public static void Play_RealOpenDoor() {
        if (instance == null) {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(instance.RealOpenDoor);
    }
    public static void Play_PuzlleSolve() {
        if (instance == null) {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(instance.puzzleSolve);
    }
    public static void PlaySound_Pick() {
        if (instance == null) {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(instance.Pick);
    }
    public static void PlaySound_LoadPanel() {
        if (instance == null) {
            return;
        }
        // Scaled by gameSound, so it is silent while sound is off.
        instance.GetComponent<AudioSource>().PlayOneShot(instance.LoadPanel, instance.gameSound);
    }
    public static void PlaySound_PutOrDoor() {
        if (instance == null) {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(instance.Put, instance.gameSound);
    }
    public static void PlaySound_Key() {
        if (instance == null) {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(instance.KeySound, instance.gameSound);
    }
    public static void PlaySound_UseTool() {
        if (instance == null) {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(instance.InvokeTool, instance.gameSound);
    }
    public static void PlaySound_OpenTool() {
        if (instance == null) {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(instance.OpenTool, instance.gameSound);
    }
    public static void PlaySound_Back() {
        if (instance == null) {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(instance.Back, instance.gameSound);
    }
    public static void PlaySound_OpenDoor() {
        if (instance == null) {
            return;
        }
        // Plays the puzzleSolve clip scaled by gameSound; the RealOpenDoor clip is played by
        // Play_RealOpenDoor.
        instance.GetComponent<AudioSource>().PlayOneShot(instance.puzzleSolve, instance.gameSound);
    }
    public static void PlaySound_Congratulation() {
        if ( instance == null) {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(instance.Congratulations, instance.gameSound);
        Debug.Log("con");
    }
    public static void PLaySound_Bubble() {
        if (instance == null) {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(instance.Bubble, instance.gameSound);
    }

    /// <summary>
    /// strength is the volume scale as given, not multiplied by gameSound.
    /// </summary>
    public static void PlayAClicp(AudioClip au,float strength) {
        if (instance == null) {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(au, strength);
    }
    #endregion
}
