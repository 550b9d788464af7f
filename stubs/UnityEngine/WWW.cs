// Stand-in for UnityEngine.WWW: a real HTTP GET, but only to the hosts listed in env var
// NORVITIA_WWW_HOSTS (comma separated), and those are sent to 127.0.0.1 (same port and path).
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
				if (!AllowedHost(uri.Host))
				{
					error = "Couldn't resolve host '" + uri.Host + "': not a local test host (NORVITIA_WWW_HOSTS)";
				}
				else
				{
					UriBuilder local = new UriBuilder(uri);
					local.Host = "127.0.0.1";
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

		static bool AllowedHost(string host)
		{
			string list = Environment.GetEnvironmentVariable("NORVITIA_WWW_HOSTS");
			if (string.IsNullOrEmpty(list)) return false;
			foreach (string h in list.Split(','))
			{
				if (string.Equals(h.Trim(), host, StringComparison.OrdinalIgnoreCase)) return true;
			}
			return false;
		}
	}
}
