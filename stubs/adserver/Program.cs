// Stand-in for the banner ad server that src/houseadnew.cs asks, on a loopback port. A banner request
// (/md.request.php?s=BANNER) answers its record as houseadnew splits it: "BANNER-vg-click link-vg-image
// address". The image is a blank placeholder PNG. The click link with &givelink=1 answers the
// advertiser's URL. Links point back at the address the request came to.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class AdServer {
	const string advertiser = "http://advertiser.example/";

	/// <summary>dotnet run --project stubs/adserver [-- PORT]; the port is 8085 unless given.</summary>
	public static void Main(string[] args) {
		Start(args.Length > 0 ? int.Parse(args[0]) : 8085);
		Thread.Sleep(Timeout.Infinite);
	}

	public static HttpListener Start(int port) {
		var listener = new HttpListener();
		listener.Prefixes.Add($"http://127.0.0.1:{port}/");
		listener.Start();
		Console.WriteLine($"ad server on http://127.0.0.1:{port}/");
		Task.Run(async () => {
			while (listener.IsListening) {
				try { Answer(await listener.GetContextAsync()); } catch (Exception) when (!listener.IsListening) { }
			}
		});
		return listener;
	}

	static void Answer(HttpListenerContext context) {
		var request = context.Request;
		var query = request.QueryString;
		string site = "http://" + request.Url.Authority, type = "text/plain";
		byte[] body = null;
		if (request.Url.AbsolutePath == "/md.request.php" && query["s"] is string banner)
			body = Encoding.UTF8.GetBytes($"{banner}-vg-{site}/click.php?s={Uri.EscapeDataString(banner)}-vg-{site}/banner.png");
		else if (request.Url.AbsolutePath == "/click.php" && query["givelink"] == "1")
			body = Encoding.UTF8.GetBytes(advertiser + "?banner=" + Uri.EscapeDataString(query["s"] ?? ""));
		else if (request.Url.AbsolutePath == "/banner.png") {
			using var image = typeof(AdServer).Assembly.GetManifestResourceStream("banner.png");
			using var copy = new MemoryStream();
			image.CopyTo(copy);
			body = copy.ToArray();
			type = "image/png";
		}
		context.Response.StatusCode = body == null ? 404 : 200;
		context.Response.ContentType = type;
		if (body != null) context.Response.OutputStream.Write(body);
		context.Response.Close();
	}
}
