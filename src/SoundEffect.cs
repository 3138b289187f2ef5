/*
 * Plays one-shot sound effects by instantiating a prefab from Resources and lets each instance
 * destroy itself once its AudioSource has stopped.
 */
using UnityEngine;

public class SoundEffect : MonoBehaviour
{
    public AudioSource sound;

    // Use this for initialization
    void Start () 
    {
	    
    }
	
	// Update is called once per frame
	void Update () 
    {
        // The first frame the clip is no longer playing, the whole effect object is removed.
        if (!sound.isPlaying)
        {
            Destroy(gameObject);
        }
    }
    public static void PlayEffect(string ps_sound, float volume = 1, float pitch = 1, ulong delay = 0)
    {
		if(GameData.isSoundOn == false)
				return;
        // The resource path is sound/ plus the given name, e.g. ps_Star loads sound/ps_Star;
        // nothing is spawned while sound is off.
        GameObject effect = Instantiate(Resources.Load("sound/"+ps_sound)) as GameObject;
        effect.audio.volume = volume;
        effect.audio.pitch = pitch;
    }
    public static void PlayEffect3D(string ps_sound,Vector3 sposition)
    {
		if(GameData.isSoundOn == false)
				return;
        GameObject effect = Instantiate(Resources.Load("sound/" + ps_sound)) as GameObject;
        effect.transform.position = sposition;
    }
}
