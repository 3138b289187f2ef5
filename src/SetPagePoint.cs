/*
 * Marks the page indicator: every dot gets the unused sprite, then the dot at `index` gets the
 * used one, so `index` must be within `points`.
 */
using UnityEngine;

public class SetPagePoint : MonoBehaviour {
    public tk2dSprite[] points;
    public string usename;
    public string nousename;
	// Use this for initialization
	void Start () {
	
	}
	
	public void SetThePagePoint (int index) {
        for (int i = 0; i < points.Length; i++)
        {
            points[i].SetSprite(nousename);
        }
        points[index].SetSprite(usename);
	
	}
}
