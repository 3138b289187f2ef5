/*
 * Runs two ad and analytics flows end to end: a banner fetched from the local ad server after a
 * game over and clicked through to the advertiser, and the analytics hits and interstitial request
 * logged as a level starts, completes and fails. Both read their results from the captured log
 * text.
 */
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class AdTests : Play {
	static MissionCtrl Mission => Get<MissionCtrl>("a_Mission");

	[Fact]
	public void TheBannerLoadsOnAGameOverAndItsClickOpensTheAdvertiser() {
		// Binding port 0 lets the system pick a free port, which is released at once so the ad
		// server can take it.
		var free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		using var server = AdServer.Start(port);
		// Sends the ad host name to that port through the WWW stub's host map.
		Environment.SetEnvironmentVariable("WWW_HOSTS", "mads.welbevel.example=127.0.0.1:" + port);
		OpenLevel(1);
		Mission.time = 0.05f;
		Do("wait 0.1");
		Assert.NotNull(GameObject.Find("housead"));
		Until(() => Get<UITexture>("banner") != null, 5);
		var texture = Get<UITexture>("banner").material.mainTexture;
		Assert.Equal((300, 250), (texture.width, texture.height));
		Do("tap banner");
		Until(() => log.ToString().Contains("OpenURL http://advertiser.example/?banner=YOUR_BANNER_ID"), 5);
	}

	[Fact]
	public void AnalyticsHitsAndTheInterstitialGoOutAtALevelsStartAndEnd() {
		OpenLevel(5);
		Assert.Contains("GoogleAnalytics hit: t=event&ec=Levels&ea=5&el=Start&ev=0", log.ToString());
		foreach (var target in Mission.missionList) target.isOver = true;
		Do("wait 1.1");
		Assert.Contains("GoogleAnalytics hit: t=event&ec=Levels&ea=5&el=Completed&ev=20", log.ToString());
		Assert.Contains("AdmobAd interstitial requested for ca-app-pub-0000000000000000/0000000000", log.ToString());
		Do("wait 2", "tap retry", "wait 0.1");
		Mission.time = 0.05f;
		Do("wait 0.1");
		Assert.Contains("GoogleAnalytics hit: t=event&ec=Levels&ea=5&el=Failed&ev=0", log.ToString());
	}
}
