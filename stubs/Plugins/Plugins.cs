// Stand-ins for the smaller plugins: EasyFontTextMesh, MPJoystick (a touch joystick), Trail, the Google
// Analytics client and the AdMob plugin. The analytics and ad services are out of reach, so their calls
// write lines and no ad is shown.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour {
	public string Text = "";
}

/// <summary>Follows a touch that begins near the screen point that its transform's x and y give as fractions of the screen.</summary>
public class MPJoystick : MonoBehaviour {
	/// <summary>-1..1 on each axis, 0 when released.</summary>
	public Vector2 position;
	const float reach = 100;
	int finger = -1;

	void Update() {
		var centre = new Vector2(transform.position.x * Screen.width, transform.position.y * Screen.height);
		for (int i = 0; i < Input.touchCount; i++) {
			var touch = Input.GetTouch(i);
			if (finger == -1 && touch.phase == TouchPhase.Began && Vector2.Distance(touch.position, centre) <= reach) finger = touch.fingerId;
			if (touch.fingerId != finger) continue;
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) { finger = -1; position = new Vector2(0, 0); }
			else position = new Vector2(Math.Clamp((touch.position.x - centre.x) / reach, -1, 1), Math.Clamp((touch.position.y - centre.y) / reach, -1, 1));
		}
	}
}

public class Trail : MonoBehaviour {
	public bool emit = true;
	public float[] widths = { 0.3f, 0f };
}

public class GoogleAnalytics {
	public static GoogleAnalytics Client { get; } = new GoogleAnalytics();
	readonly List<string> hit = new List<string>();

	public void CreateHit(Enum hitType) { hit.Clear(); hit.Add("t=" + hitType.ToString().ToLowerInvariant()); }
	public void AppendData(string key, string value) => hit.Add(key + "=" + value);
	public void Send() { Debug.Log("GoogleAnalytics hit: " + string.Join("&", hit)); hit.Clear(); }
	public void SendEventHit(string category, string action, string label, int value) {
		hit.Clear();
		hit.Add("t=event");
		AppendData("ec", category); AppendData("ea", action); AppendData("el", label); AppendData("ev", value.ToString());
		Send();
	}
}

public class AdmobAd {
	static AdmobAd instance;
	string adUnit;
	public static AdmobAd Instance() => instance ??= new AdmobAd();
	public void Init(string adUnitId) => adUnit = adUnitId;
	public void LoadInterstitialAd() => Debug.Log("AdmobAd interstitial requested for " + adUnit + " (not shown)");
}
