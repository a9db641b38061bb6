/*
 * Mutes or unmutes the object named "Game Music" from GameManager.SOUND, and sound plays only when
 * the flag equals 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicController {



    public void setVolume()
    {
        AudioSource gameMusic = GameObject.Find("Game Music").GetComponent<AudioSource>();

        if (GameManager.SOUND == 1)
        {
            gameMusic.mute = false;
         
        }
        else
        {
            gameMusic.mute = true;
     
        }
    }
}
