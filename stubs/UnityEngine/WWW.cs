// Stand-in for UnityEngine.WWW: a real HTTP GET, but only to the hosts listed in env var
// NORVITIA_WWW_HOSTS (comma separated), and those are sent to 127.0.0.1 (same path; same port,
// or the local port that an entry "host:port" names).
// Any other host gets no request and `error` says why. The request completes in the constructor,
// so a coroutine that yields the WWW resumes in the next frame.
using System;
using System.Net.Http;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone { get; private set; }

		public WWW(string url)
		{
			text = string.Empty;
			try
			{
				Uri uri = new Uri(url);
				int port = LocalPort(uri);
				if (port < 0)
				{
					error = "Couldn't resolve host '" + uri.Host + "': not a local test host (NORVITIA_WWW_HOSTS)";
				}
				else
				{
					UriBuilder local = new UriBuilder(uri);
					local.Host = "127.0.0.1";
					local.Port = port;
					HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, local.Uri);
					request.Headers.Host = uri.IsDefaultPort ? uri.Host : uri.Host + ":" + uri.Port;
					using (HttpResponseMessage response = client.Send(request))
					{
						text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
						if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
			isDone = true;
		}

		// The port on 127.0.0.1 for the URL's host, -1 if the host is not listed.
		static int LocalPort(Uri uri)
		{
			string list = Environment.GetEnvironmentVariable("NORVITIA_WWW_HOSTS");
			if (string.IsNullOrEmpty(list)) return -1;
			foreach (string entry in list.Split(','))
			{
				string[] h = entry.Trim().Split(':');
				if (string.Equals(h[0], uri.Host, StringComparison.OrdinalIgnoreCase)) return h.Length > 1 ? int.Parse(h[1]) : uri.Port;
			}
			return -1;
		}
	}
}
