using UnityEngine;

public class FlyEffect : MonoBehaviour {
	public Trail leftTrail;
	public Trail rightTrail;
	public ParticleSystem flyparticle;
	public bool isStop = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void stopEffect(){
		isStop = true;
		leftTrail.widths[0] = 0;
		rightTrail.widths[0] = 0;
		flyparticle.Stop();
	}
	public void ShowEffect(){
		isStop = false;
		leftTrail.widths[0] = 0.3f;
		rightTrail.widths[0] = 0.3f;
		flyparticle.Play();
	}
}
