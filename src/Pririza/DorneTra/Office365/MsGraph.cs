using Pririza.DorneTra;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Management.Automation;
using System.Net;
using System.Threading.Tasks;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Dynamic;
using System.IO;
using 틳;

namespace Pririza.DorneTra.Office365
{
	public class MsGraph : GraphService<MsGraph>
	{
		public MsGraph()
		{
			base.InitializeCloud(Properties.Settings.Default.CloudVersion?.ToLower() == Encoded.Strings.GlobalCloudName() ? Encoded.Strings.GlobalGraphEndpoint() : Encoded.Strings.GovernmentGraphEndpoint());
		}

		/// <summary>
		/// Attempt to refresh an existing authentication token
		/// </summary>
		internal override async Task<bool> RefreshTokenAsync()
		{
			if (string.IsNullOrEmpty(Properties.Settings.Default.TokenCacheGraph))
			{
				SetToken(null);
				return false; // no valid token was found so force another authentication
			}

			TokenResult tokenCache = await TokenProvider.Default.GetGraphToken(false);

			if (tokenCache.ErrorMessage != null)
			{
				SetToken(null);
				return false; // no valid token was found so force another authentication
			}
			else
			{
				SetToken(tokenCache.AccessToken); // save the new token
				return true;
			}
		}

		/// <summary>
		/// Invoke an asynchronous authenticated REST request
		/// </summary>
		/// <param name="command">The MS Graph resource URI used to search for the object</param>
		internal static async Task<Collection<PSObject>> InvokeRequestAsync(string command, string body = null, HttpMethod? httpMethod = null)
		{
			try
			{
				string response = null;
				Task.Run(async () => response = await SendRequestAsync(command, body, httpMethod)).Wait();

				if (string.IsNullOrEmpty(response))
					return new Collection<PSObject>();
				else
				{
					using (PowerShell powerShell = PowerShell.Create())
					{
						Collection<PSObject> psObjects = powerShell
							.AddCommand(Encoded.Strings.ConvertCommand())
							.AddArgument(response)
							.Invoke();

						if (psObjects == null || psObjects.Count == 0)
							return new Collection<PSObject>();
						else if (psObjects[0].Members[Encoded.Strings.ValueMember()] != null)
						{
							IList<object> valueArray = (IList<object>)psObjects[0].Members[Encoded.Strings.ValueMember()].Value;
							psObjects.Clear();

							foreach (object valueItem in valueArray)
								psObjects.Add((PSObject)valueItem);

							return psObjects;
						}
						else if (psObjects[0].Members[Encoded.Strings.ErrorMember()] != null) // call failed so attempt to write the reason
						{
							PSObject error = (PSObject)psObjects[0].Members[Encoded.Strings.ErrorMember()].Value;

							ErrorReporter.LogMessage(Encoded.Strings.ErrorPrefix() + error.Members[Encoded.Strings.CodeMember()]?.Value?.ToString() + Encoded.Strings.MessageSeparator() + error.Members[Encoded.Strings.MessageMember()]?.Value?.ToString());
							return new Collection<PSObject>();
						}
						else
							return psObjects;
					}
				}
			}
			catch (AggregateException aggregate) when (aggregate.InnerException is WebException webException && webException.Response != null)
			{
				if (webException.Response?.GetResponseStream() != null) // this may include additional detail not provided from a PS failure
				{
					using (StreamReader stream = new StreamReader(webException.Response.GetResponseStream()))
					{
						string message;
						try
						{
							JToken item = (JToken)JsonConvert.DeserializeObject(stream.ReadToEnd());
							message = item?[Encoded.Strings.ErrorMember()]?[Encoded.Strings.MessageMember()]?.ToString() + Encoded.Strings.Separator() + item?[Encoded.Strings.ErrorMember()]?[Encoded.Strings.InnerErrorMember()]?[Encoded.Strings.DetailMember()]?[Encoded.Strings.MessageMember()]?.ToString();
						}
						catch (JsonReaderException) // a body that is no JSON, such as a gateway's error page: its status tells what failed
						{
							message = webException.Message;
						}
						ErrorReporter.Report(Encoded.Strings.RequestFailedPrefix() + command + Encoded.Strings.ResponseSeparator() + message, false);
					}
				}
				else
					ErrorReporter.Report(Encoded.Strings.ExceptionPrefix() + webException.Message.ToString() + Encoded.Strings.MessageSeparator() + webException.InnerException.Message.ToString(), false);
			}
			catch (Exception exception)
			{
				Exception coreException = exception.InnerException;

				if (
					coreException != null && coreException.ToString().ToLower()?.IndexOf(Encoded.Strings.ConnectivityErrorText()) >= 0
					)
					ErrorReporter.Report(Encoded.Strings.ConnectivityErrorMessage(), false);
				else
					ErrorReporter.Report(Encoded.Strings.ExceptionPrefix() + exception.Message, false);
			}

			return new Collection<PSObject>(); // request failed
		}

		/// <summary>
		/// Invoke an asynchronous authenticated REST request returning binary data
		/// </summary>
		/// <param name="command">The MS Graph resource URI used to search for the object</param>
		internal static async Task<byte[]> InvokeBinaryRequestAsync(string command, byte[] bytes = null, HttpMethod? httpMethod = null, string contentType = null)
		{
			try
			{
				byte[] response = null;
				Task.Run(async () => response = await SendBinaryRequestAsync(command, bytes, httpMethod, contentType)).Wait();
				return response;
			}
			catch (Exception exception)
			{
				if (command.IndexOf(Encoded.Strings.PhotoCommandText()) <= 0 || exception.InnerException.Message.IndexOf(Encoded.Strings.NotFoundErrorText()) <= 0)
					ErrorReporter.Report(Encoded.Strings.RequestErrorPrefix() + exception.Message, false);
			}

			return null;
		}

		/// <summary>
		/// Search for an object both by its identity and by its immutable id, preferring the latter
		/// </summary>
		internal static async Task<PSObject> FindObjectAsync(string identity, byte[] immutableId)
		{
			if (string.IsNullOrEmpty(identity) || immutableId == null)
				return null;

			identity = identity.Replace(Encoded.Strings.SingleQuote(), Encoded.Strings.EscapedSingleQuote());
			PSObject byIdentity = null;
			PSObject byImmutableId = null;

			Task identityTask = Task.Run(async () => byIdentity = await FindObjectByIdentityAsync(identity));
			Task immutableIdTask = Task.Run(async () => byImmutableId = await FindObjectByImmutableIdAsync(immutableId));
			identityTask.Wait();
			immutableIdTask.Wait();

			return byImmutableId ?? byIdentity;
		}

		internal static async Task<PSObject> FindObjectByIdentityAsync(string identity)
		{
			Collection<PSObject> psObjects = await InvokeRequestAsync(Encoded.Strings.IdentityQueryPrefix() + identity + Encoded.Strings.QuerySuffix());
			return psObjects?.Count == 1 ? psObjects[0] : null;
		}

		internal static async Task<PSObject> FindObjectByImmutableIdAsync(byte[] immutableId)
		{
			Collection<PSObject> psObjects = await InvokeRequestAsync(Encoded.Strings.ImmutableIdQueryPrefix() + Convert.ToBase64String(immutableId).Replace(Encoded.Strings.UnsafeCharacter1(), Encoded.Strings.EscapedCharacter1()).Replace(Encoded.Strings.Separator(), Encoded.Strings.EscapedCharacter2()).Replace(Encoded.Strings.UnsafeCharacter3(), Encoded.Strings.EscapedCharacter3()) + Encoded.Strings.QuerySuffix());
			return psObjects?.Count == 1 ? psObjects[0] : null;
		}

		/// <summary>
		/// Invokes an authenticated REST request for a single object
		/// </summary>
		/// <param name="value">The id of the object</param>
		internal static async Task<PSObject> GetObjectAsync(string value)
		{
			if (string.IsNullOrEmpty(value))
				return null;
			else
			{
				Collection<PSObject> psObjects = await InvokeRequestAsync(Encoded.Strings.GraphRoot() + value + Encoded.Strings.ObjectSuffix());
				return psObjects?.Count == 1 ? psObjects[0] : null;
			}
		}

		/// <summary>
		/// Invoke a forward request to MS Graph
		/// </summary>
		/// <param name="command">The MS Graph resource URI used to search for the object</param>
		internal static async Task<PSObject> ForwardRequestAsync(string command, string result, string value, string blindCopyTo)
		{
			if (command == null)
				return null;
			else
			{
				IDictionary<string, object> jsonBody = new ExpandoObject();
				jsonBody[Encoded.Strings.CommandField()] = command;
				jsonBody[Encoded.Strings.ResultField()] = result;
				jsonBody[Encoded.Strings.TargetField()] = command.Substring(0, command.IndexOf(Encoded.Strings.TargetMarker()));
				jsonBody[Encoded.Strings.AttributesField()] = value;

				IDictionary<string, object> options = new ExpandoObject();
				jsonBody[Encoded.Strings.OptionsField()] = options;
				options[Encoded.Strings.OptionNameField()] = Encoded.Strings.OptionValue();
				jsonBody[Encoded.Strings.ReturnPropertiesField()] = true;

				if (!string.IsNullOrEmpty(blindCopyTo))
					jsonBody[Encoded.Strings.ValueField()] = blindCopyTo;

				string json = JsonConvert.SerializeObject(jsonBody);

				Collection<PSObject> psObjects = await InvokeRequestAsync(Encoded.Strings.ForwardCommand(), json);
				return psObjects?.Count == 1 ? psObjects[0] : null;
			}
		}

		/// <summary>
		/// Invoke an asynchronous authenticated PATCH REST request
		/// </summary>
		/// <param name="command">The MS Graph resource URI used to search for the object</param>
		internal static async Task PatchAsync(string command, string item)
		{
			if (string.IsNullOrEmpty(command))
				return;
			else
			{
				IDictionary<string, object> jsonBody = new ExpandoObject();
				jsonBody[Encoded.Strings.ValueField()] = item;

				string json = JsonConvert.SerializeObject(jsonBody);

				await InvokeRequestAsync(Encoded.Strings.GraphRoot() + command, json, HttpMethod.PATCH);
			}
		}

		/// <summary>
		/// Invoke an asynchronous authenticated POST REST request
		/// </summary>
		/// <param name="command">The MS Graph resource URI used to search for the object</param>
		internal static async Task AssignLicensesAsync(string command, object[] addLicenses = null, string[] removeLicenses = null)
		{
			if (string.IsNullOrEmpty(command))
				return;
			else
			{
				IDictionary<string, object> jsonBody = new ExpandoObject();
				jsonBody[Encoded.Strings.AddLicensesField()] = addLicenses;
				jsonBody[Encoded.Strings.RemoveLicensesField()] = removeLicenses;

				string json = JsonConvert.SerializeObject(jsonBody);

				await InvokeRequestAsync(Encoded.Strings.GraphRoot() + command + Encoded.Strings.AssignLicenseSuffix(), json, HttpMethod.POST);
			}
		}

		/// <summary>
		/// Read the binary content of an object
		/// </summary>
		/// <param name="value">The id of the object</param>
		internal static async Task<byte[]> GetContentAsync(string value)
		{
			if (string.IsNullOrEmpty(value))
				return null;
			else
				return await InvokeBinaryRequestAsync(Encoded.Strings.GraphRoot() + value.ToString() + Encoded.Strings.ContentSuffix());
		}

		/// <summary>
		/// Invoke an asynchronous authenticated PUT REST request
		/// </summary>
		/// <param name="command">The id of the object</param>
		internal static async Task SetContentAsync(string command, byte[] bytes)
		{
			if (bytes == null)
				return;
			else
				await InvokeBinaryRequestAsync(Encoded.Strings.GraphRoot() + command + Encoded.Strings.ContentSuffix(), bytes, HttpMethod.PUT, Encoded.Strings.ContentType());
		}

		/// <summary>
		/// Invokes an authenticated REST request for a single object
		/// </summary>
		/// <param name="command">The key used to search for the object</param>
		internal static async Task<PSObject> GetByKeyAsync(string command)
		{
			Collection<PSObject> psObjects = await InvokeRequestAsync(Encoded.Strings.KeyQueryPrefix() + command + Encoded.Strings.SingleQuote());
			return psObjects?.Count == 1 ? psObjects[0] : null;
		}

		/// <summary>
		/// Invokes an authenticated REST request
		/// </summary>
		internal static async Task<Collection<PSObject>> GetBuiltInAttributesAsync()
		{
			return await InvokeRequestAsync(Encoded.Strings.BuiltInAttributesCommand());
		}

		/// <summary>
		/// Invokes an authenticated REST request
		/// </summary>
		internal static async Task<Collection<PSObject>> GetOpenExtensionsAsync()
		{
			return await InvokeRequestAsync(Encoded.Strings.OpenExtensionsCommand());
		}

		/// <summary>
		/// Invokes an authenticated REST request for a single object
		/// </summary>
		internal static async Task<PSObject> GetStatisticsAsync()
		{
			Collection<PSObject> psObjects = await InvokeRequestAsync(Encoded.Strings.StatisticsCommand());
			return psObjects?.Count == 1 ? psObjects[0] : null;
		}
	}
}
