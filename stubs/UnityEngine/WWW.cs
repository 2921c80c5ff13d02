// Stand-in for Unity's WWW and WWWForm (no Unity here): a real HTTP POST of the form fields
// (application/x-www-form-urlencoded), run in the background on one shared HttpClient (10 s timeout).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(CultureInfo.InvariantCulture)); }
	}

	public sealed class WWW
	{
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		volatile bool m_Done;
		string m_Text = "";
		string m_Error;

		public WWW(string url, WWWForm form)
		{
			var content = new FormUrlEncodedContent(form.m_Fields);
			Task.Run(async () =>
			{
				try
				{
					using (HttpResponseMessage r = await s_Client.PostAsync(url, content))
					{
						m_Text = await r.Content.ReadAsStringAsync();
						if (!r.IsSuccessStatusCode) m_Error = (int)r.StatusCode + " " + (r.ReasonPhrase ?? r.StatusCode.ToString());
					}
				}
				catch (Exception e) { m_Error = e.Message; }
				finally { m_Done = true; }
			});
		}

		public bool isDone { get { return m_Done; } }
		// The response body, "" until done.
		public string text { get { return m_Done ? m_Text : ""; } }
		// null on success; the failure's message, or e.g. "404 Not Found" for an HTTP error status.
		public string error { get { return m_Done ? m_Error : null; } }
	}
}
