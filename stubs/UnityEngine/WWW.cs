// Stand-in for the Unity engine's web requests (UnityEngine.WWW, WWWForm): real HTTP through HttpClient.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>Form fields sent url-encoded (application/x-www-form-urlencoded, UTF-8).</summary>
	public class WWWForm
	{
		private readonly StringBuilder fdata = new StringBuilder();

		public void AddField(string fieldName, string value)
		{
			if (fdata.Length > 0)
				fdata.Append('&');
			fdata.Append(WebUtility.UrlEncode(fieldName)).Append('=').Append(WebUtility.UrlEncode(value ?? ""));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		public byte[] data
		{
			get { return Encoding.UTF8.GetBytes(fdata.ToString()); }
		}

		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}
	}

	/// <summary>
	/// Starts the request at construction on a background task: a POST of data with the given
	/// content headers (the form's Content-Type). A coroutine that yields it resumes once it is done.
	/// Then text is the answer's body (UTF-8) and error is null for a 2xx answer, "<code> <reason>"
	/// for another status, or the failure's message when no answer came (e.g. connection refused).
	/// </summary>
	public class WWW : CustomYieldInstruction
	{
		private static readonly HttpClient fclient = new HttpClient();

		private string ftext;
		private string ferror;
		private volatile bool fdone;

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url);
			request.Content = new ByteArrayContent(postData);
			foreach (KeyValuePair<string, string> h in headers)
				request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
			Task.Run(() => send(request));
		}

		private async Task send(HttpRequestMessage request)
		{
			try {
				using (HttpResponseMessage response = await fclient.SendAsync(request).ConfigureAwait(false)) {
					ftext = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
					if (!response.IsSuccessStatusCode)
						ferror = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			} catch (Exception e) {
				ferror = e.Message;
				ftext = "";
			} finally {
				request.Dispose();
				fdone = true;
			}
		}

		public string text
		{
			get { return fdone ? ftext : ""; }
		}

		public string error
		{
			get { return fdone ? ferror : null; }
		}

		public override bool keepWaiting
		{
			get { return !fdone; }
		}
	}
}
