/*
 * Shows a banner ad on this object and opens the ad's link when the NGUI object is clicked. Start
 * renames an ancestor and starts loadbanner. loadbanner requests ad data, splits it into a click
 * URL and an image URL, downloads the image into bannerimg and shows it through a UITexture that
 * uses tempmat. OnClick starts makeclick, which waits for loadbanner to store bannerurl, asks that
 * URL for the final link and opens it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button")]
public class houseadnew : MonoBehaviour
{
	private void Start()
	{
		// Renames the object four parents up, so the hierarchy must have at least that many
		// ancestors.
		base.gameObject.transform.parent.transform.parent.transform.parent.transform.parent.name = "housead";
		base.StartCoroutine(this.loadbanner());
	}

	private void OnClick()
	{
		print("click");
		base.StartCoroutine(this.makeclick());
	}

	private IEnumerator loadbanner()
	{
		print(" loadhttp://mads.welbevel.example/md.request.php?s=" + this.bannerid + "&o=YOUR_DEVICE_ID&" + "rt=android_app" + "&u=Mozilla&o2=null&t=0" + "&connection_type=null" + "&listads=&c.mraid=1&sdk=banner" + "&u_wv=MozillaAndroid");
		WWW www = new WWW("http://mads.welbevel.example/md.request.php?s=" + this.bannerid + "&o=YOUR_DEVICE_ID&" + "rt=android_app" + "&u=Mozilla&o2=null&t=0" + "&connection_type=null" + "&listads=&c.mraid=1&sdk=banner" + "&u_wv=MozillaAndroid");
		yield return www;
		// The reply is split on the -vg- marker. With fewer than three pieces the coroutine stops
		// and nothing is shown. Piece 1 is kept as the click URL and piece 2 is fetched as the
		// image.
		string[] arr = www.text.Split(new string[] { "-vg-" }, StringSplitOptions.None);
		if (arr.Length < 3)
		{
			yield break;
		}
		this.bannerurl = arr[1];
		www = new WWW(arr[2]);
		this.bannerimg = new Texture2D(300, 250, TextureFormat.RGB24, false);
		yield return www;
		// LoadImageIntoTexture replaces the contents of the 300x250 texture created above with the
		// downloaded image.
		www.LoadImageIntoTexture(this.bannerimg);
		print("start " + Screen.width);
		this.newObjectWidth = this.bwidth;
		this.newObjectHeight = this.bheight;
		this.loadedinfo = true;
		print("loadbanner");
		// The UITexture is added only here, after the image has arrived, so nothing is drawn while
		// loading; tempmat must be assigned in the inspector.
		base.gameObject.AddComponent(typeof(UITexture));
		this.tempmat.mainTexture = this.bannerimg;
		base.gameObject.GetComponent<UITexture>().material = this.tempmat;
		base.gameObject.GetComponent<UITexture>().shader = null;
	}

	private IEnumerator makeclick()
	{
		// A click before loadbanner has stored a URL does nothing.
		if (this.bannerurl == null)
		{
			yield break;
		}
		// The text the server returns for this request is opened directly as a URL.
		WWW www = new WWW(this.bannerurl + "&givelink=1");
		yield return www;
		Application.OpenURL(www.text);
	}

	private void OnDestroy()
	{
		print("bye ads");
	}

	public int timer;

	public bool destroyads;

	private Texture2D bannerimg;

	private string bannerurl;

	private bool loadedinfo;

	private float ratioscale;

	private float newObjectWidth;

	private float newObjectHeight;

	private string bannerid = "YOUR_BANNER_ID";

	public int bwidth = 200;

	public int bheight = 166;

	public float bxp = 0.75f;

	public float byp = 0.4f;

	public static UIButton current;

	public Material tempmat;

	public List<EventDelegate> onClick = new List<EventDelegate>();
}
