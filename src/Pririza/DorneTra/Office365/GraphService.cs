using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Pririza.DorneTra.Office365
{
	public enum HttpMethod
	{
		GET,
		POST,
		PUT,
		PATCH,
		DELETE
	}

	/// <summary>
	/// Base of the authenticated REST services: the service root of the cloud in use and the bearer token
	/// </summary>
	public abstract class GraphService<T> where T : GraphService<T>, new()
	{
		private static readonly SemaphoreSlim refreshLock = new SemaphoreSlim(1, 1);
		private static string token;
		private string endpoint;

		protected void InitializeCloud(string endpoint)
		{
			this.endpoint = endpoint;
		}

		/// <summary>
		/// Attempt to refresh an existing authentication token
		/// </summary>
		internal abstract Task<bool> RefreshTokenAsync();

		protected static void SetToken(string value)
		{
			token = value;
		}

		/// <summary>
		/// Send an authenticated REST request and return the response text
		/// </summary>
		protected static async Task<string> SendRequestAsync(string command, string body = null, HttpMethod? httpMethod = null)
		{
			byte[] response = await SendBinaryRequestAsync(command, body == null ? null : Encoding.UTF8.GetBytes(body), httpMethod, body == null ? null : "application/json");
			return response == null ? null : Encoding.UTF8.GetString(response);
		}

		/// <summary>
		/// Send an authenticated REST request and return the response bytes
		/// </summary>
		protected static async Task<byte[]> SendBinaryRequestAsync(string command, byte[] bytes = null, HttpMethod? httpMethod = null, string contentType = null)
		{
			T service = new T(); // the service root follows the cloud settings in force
			await refreshLock.WaitAsync(); // one token refresh at a time: the token cache is shared
			try
			{
				if (!await service.RefreshTokenAsync())
					return null; // no token yet: nothing is sent until sign-in
			}
			finally
			{
				refreshLock.Release();
			}

			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(new Uri(service.endpoint), command));
			request.Method = (httpMethod ?? (bytes == null ? HttpMethod.GET : HttpMethod.POST)).ToString();
			if (token != null)
				request.Headers[HttpRequestHeader.Authorization] = "Bearer " + token;

			if (bytes != null)
			{
				request.ContentType = contentType;
				using (Stream stream = await request.GetRequestStreamAsync())
					await stream.WriteAsync(bytes, 0, bytes.Length);
			}

			using (WebResponse response = await request.GetResponseAsync())
			using (Stream stream = response.GetResponseStream())
			using (MemoryStream memory = new MemoryStream())
			{
				await stream.CopyToAsync(memory);
				return memory.ToArray();
			}
		}
	}
}
