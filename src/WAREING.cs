/*
 * Plays the attached AudioSource, or destroys its object at start when sound is off. The clip
 * pauses while GameData.isStop is set and resumes otherwise. After keeptime seconds the volume
 * drops 0.1 per second, e.g. from 1 to 0 over ten seconds.
 */
using UnityEngine;

public class WAREING : MonoBehaviour
{

    AudioSource sound;
    public float keeptime = 6;
    // Use this for initialization
    void Start()
    {
        sound = GetComponent<AudioSource>();
        if (GameData.isSoundOn)
        {
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        sound.Play();

    }

    // Update is called once per frame
    void Update()
    {
        if (GameData.isStop)
        {
            sound.Pause();
        }
        else if (!sound.isPlaying)
        {
            sound.Play();
        }
        keeptime -= Time.deltaTime;
        if (keeptime <= 0)
        {
            sound.volume -= Time.deltaTime * 0.1f;
        }

    }
    
}
