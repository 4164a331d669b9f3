// Stand-in for the GameSparks SDK: the game's server answers locally from a user registry file (no network).
using System.Collections.Generic;
using System.IO;
using GameSparks.Core;
using GameSparks.Api.Responses;
using Newtonsoft.Json;
using UnityEngine;

namespace GameSparks.Core
{
	public class GSData
	{
		private readonly Dictionary<string, object> _data = new Dictionary<string, object>();

		public GSData() { }
		public GSData(string key, object value) { _data[key] = value; }

		public bool ContainsKey(string key) { return _data.ContainsKey(key); }
		public string GetString(string key) { object v; return _data.TryGetValue(key, out v) && v != null ? v.ToString() : null; }
		public override string ToString() { return JsonConvert.SerializeObject(_data); }
	}

	// The local "server": registered users kept in gamesparks_users.json in Application.persistentDataPath.
	internal static class GSLocalServer
	{
		internal class User { public string password; public string displayName; }

		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "gamesparks_users.json"); } }

		internal static Dictionary<string, User> Load()
		{
			return File.Exists(FilePath)
				? JsonConvert.DeserializeObject<Dictionary<string, User>>(File.ReadAllText(FilePath))
				: new Dictionary<string, User>();
		}

		internal static void Save(Dictionary<string, User> users)
		{
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(users, Formatting.Indented));
		}
	}
}

namespace GameSparks.Api.Responses
{
	public class GSTypedResponse
	{
		public GSData Errors { get; internal set; }
		public bool HasErrors { get { return Errors != null; } }
	}

	/// <summary>
	/// The response carries only Errors here; GameSparks' RegistrationResponse and
	/// AuthenticationResponse also report fields such as UserId, DisplayName and AuthToken, which
	/// this stub never fills.
	/// </summary>
	public class RegistrationResponse : GSTypedResponse { }

	public class AuthenticationResponse : GSTypedResponse { }
}

namespace GameSparks.Api.Messages
{
}

namespace GameSparks.Api.Requests
{
	public class RegistrationRequest
	{
		private string _userName, _password, _displayName;

		public RegistrationRequest SetUserName(string userName) { _userName = userName; return this; }
		public RegistrationRequest SetPassword(string password) { _password = password; return this; }
		public RegistrationRequest SetDisplayName(string displayName) { _displayName = displayName; return this; }

		// Answers at once: a new name is registered; a taken name answers the error USERNAME = TAKEN.
		public void Send(System.Action<RegistrationResponse> callback)
		{
			var users = GSLocalServer.Load();
			var response = new RegistrationResponse();
			if (string.IsNullOrEmpty(_userName))
				response.Errors = new GSData("USERNAME", "REQUIRED");
			else if (users.ContainsKey(_userName))
				response.Errors = new GSData("USERNAME", "TAKEN");
			else
			{
				users[_userName] = new GSLocalServer.User { password = _password, displayName = _displayName };
				GSLocalServer.Save(users);
			}
			Debug.Log("[gamesparks] registration " + _userName + ": " + (response.HasErrors ? "error " + response.Errors : "ok"));
			if (callback != null) callback(response);
		}
	}

	public class AuthenticationRequest
	{
		private string _userName, _password;

		public AuthenticationRequest SetUserName(string userName) { _userName = userName; return this; }
		public AuthenticationRequest SetPassword(string password) { _password = password; return this; }

		// Answers at once: a registered name with its password succeeds, anything else answers DETAILS = UNRECOGNISED.
		public void Send(System.Action<AuthenticationResponse> callback)
		{
			GSLocalServer.User user;
			var response = new AuthenticationResponse();
			if (_userName == null || !GSLocalServer.Load().TryGetValue(_userName, out user) || user.password != _password)
				response.Errors = new GSData("DETAILS", "UNRECOGNISED");
			Debug.Log("[gamesparks] authentication " + _userName + ": " + (response.HasErrors ? "error " + response.Errors : "ok"));
			if (callback != null) callback(response);
		}
	}
}
