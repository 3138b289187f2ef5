/*
 * When the tk2d button is pressed, sends an analytics event with a random label from 0 to 9. It
 * then opens the store's publisher search, or the web store page if OpenURL throws.
 */
using System;
using UnityEngine;

public class moregames : MonoBehaviour
{
	private void Start()
	{
		this.button.ButtonPressedEvent += this.OnMoreGames;
	}

	private void OnMoreGames(tk2dButton evt)
	{
		GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.AppendData("More Games", UnityEngine.Random.Range(0, 10).ToString());
		GoogleAnalytics.Client.Send();
		Debug.Log("moregames!!!");
		try
		{
			Application.OpenURL("market://search?q=pub:WelbeVel");
		}
		catch
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=WelbeVel");
		}
	}

	public tk2dButton button;
}
