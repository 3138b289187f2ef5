/*
 * On press-down of this NGUI button, opens the store's publisher search, falling back to the web
 * store page if OpenURL throws.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button")]
public class moregamesplug : UIButtonColor
{
	private void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			print(" More games!");
			try
			{
				Application.OpenURL("market://search?q=pub:WelbeVel");
			}
			catch
			{
				Application.OpenURL("https://play.google.com/store/apps/developer?id=WelbeVel");
			}
		}
	}
}
