/*
 * Keeps one persistent set of named AudioSources that other scripts reach through the static
 * instance to play, stop, mute or unmute. Awake makes the first instance the singleton and keeps
 * it across scene loads; any later copy destroys its own GameObject.
 */
using UnityEngine;

public class audio_manager : MonoBehaviour
{
    public static audio_manager instance;
    public AudioSource jump;
    public AudioSource safe;
    public AudioSource click;
    public AudioSource music;
    public AudioSource win;
    public AudioSource die;
    public AudioSource dice;
    public AudioSource start_game;


    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        // Start dereferences Game_Manager.instance, so that singleton must already be assigned or
        // this raises a null reference.
        Game_Manager.instance.is_sound_on = true;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void jump_sound()
    {
        jump.Play();
    }

    public void safe_sound_0_5()
    {
        // Cuts the jump sound so the two clips do not overlap.
        jump.Stop();
        safe.PlayDelayed(0.35f);
    }
    public void safe_sound()
    {
        jump.Stop();
        safe.Play();
    }
    public void start_gameplay()
    {
        start_game.Play();
    }
    public void winPlay()
    {
        win.Play();
    }
    public void playDie()
    {
        die.Play();
    }
    public void stopdie()
    {
        die.Stop();
    }
    public void playdice()
    {
        dice.Play();
    }
    public void clickPlay()
    {
        click.Play();
    }
    public void musicPlay()
    {
        music.Play();
    }

    public void Musicstop()
    {
        music.Stop();
    }

    /// <summary>
    /// Each of the eight sources is listed here and in mute, so a new source needs an entry in
    /// both.
    /// </summary>
    public void unmute()
    {
        jump.mute = false;
        safe.mute = false;
        click.mute = false;
        music.mute = false;
        win.mute = false;
        die.mute = false;
        dice.mute = false;
        start_game.mute = false;
    }
    public void mute()
    {
        music.mute = true;
        jump.mute = true;
        safe.mute = true;
        click.mute = true;
        win.mute = true;
        die.mute = true;
        dice.mute = true;
        start_game.mute = true;
    }
}
