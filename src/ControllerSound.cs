/*
 * Plays clips from one shared list on four audio sources, chosen by index, and toggles mute
 * states. At Start, source 0 plays the clip picked by idScenes. MuteMusic toggles only source 0,
 * while MuteAll toggles the other three. Both toggles keep their state in int fields that start at
 * 0 and are not written anywhere else.
 */
using UnityEngine;

public class ControllerSound : Singleton<ControllerSound>
{
    private int checkMuteMusic;
    private int checkMuteAll;

    public AudioSource audio0, audio1, audio2, audio3;

    public AudioClip[] listSound;

    public int idScenes;
    // Use this for initialization
    void Start()
    {
        Sound0(idScenes);
    }
    /// <summary>
    /// Each SoundN sets its source's clip and then calls Play, so a new call cuts off what that
    /// source was playing; the index must be within listSound.
    /// </summary>
    public void Sound0(int i)
    {
        audio0.clip = listSound[i];
        audio0.Play();
    }
    public void Sound1(int i)
    {
        audio1.clip = listSound[i];
        audio1.Play();
    }
    public void Sound2(int i)
    {
        audio2.clip = listSound[i];
        audio2.Play();
    }
    public void Sound3(int i)
    {
        audio3.clip = listSound[i];
        audio3.Play();
    }
    public void MuteMusic()
    {
        // The click uses source 1, so it makes no sound while MuteAll has the effect sources
        // disabled.
        Sound1(1);
        if (checkMuteMusic == 0)
        {
            audio0.enabled = false;
            checkMuteMusic = 1;
        }
        else if (checkMuteMusic == 1)
        {
            audio0.enabled = true;
            checkMuteMusic = 0;
        }
    }
    /// <summary>
    /// Disabling the sources stops effects; the click plays after the toggle, so it is heard when
    /// they come back on.
    /// </summary>
    public void MuteAll()
    {
        if (checkMuteAll == 0)
        {
            audio1.enabled = false;
            audio2.enabled = false;
            audio3.enabled = false;
            checkMuteAll = 1;
        }
        else if (checkMuteAll == 1)
        {
            audio1.enabled = true;
            audio2.enabled = true;
            audio3.enabled = true;
            checkMuteAll = 0;
        }
        Sound1(1);
    }
}
