// Stand-in for the Helpshift support plugin (namespace Helpshift: HelpshiftSdk, HelpshiftUser and its
// Builder, HelpshiftInboxMessage) and its bundled MiniJSON parser (HSMiniJSON.Json, handed on to
// Newtonsoft.Json). No help desk is reached: opening FAQs or a conversation begins a session on the
// next frame and ends it on the frame after, reported by name to the game object given at install,
// like the native plugin does; the unread count and conversation state are kept here.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SdkStandIns;

namespace Helpshift
{
	public class HelpshiftSdk
	{
		static HelpshiftSdk instance;

		/// <summary>Test hooks: what the help desk reports.</summary>
		public static int unreadMessagesCount = 0;
		public static bool conversationActive = false;
		/// <summary>Screens opened: "faqs", "faqSection:&lt;id&gt;", "singleFAQ:&lt;id&gt;", "conversation".</summary>
		public static readonly List<string> screensOpened = new List<string>();
		/// <summary>The config each screen was opened with (same order; meta under "hs-custom-metadata").</summary>
		public static readonly List<Dictionary<string, object>> screenConfigs = new List<Dictionary<string, object>>();

		public string apiKey { get; private set; }
		public string domainName { get; private set; }
		public string appId { get; private set; }
		public Dictionary<string, object> metaData { get; private set; }
		string gameObjectName;

		public static HelpshiftSdk getInstance()
		{
			if (instance == null)
				instance = new HelpshiftSdk();
			return instance;
		}

		public void install(string apiKey, string domainName, string appId, Dictionary<string, object> config)
		{
			this.apiKey = apiKey;
			this.domainName = domainName;
			this.appId = appId;
			object name;
			if (config != null && config.TryGetValue("unityGameObject", out name))
				gameObjectName = name as string;
		}

		void Send(string method, string value)
		{
			string target = gameObjectName;
			if (target != null)
				SdkRunner.SendToObject(target, method, value);
		}

		void OpenSession(string screen, Dictionary<string, object> config)
		{
			screensOpened.Add(screen);
			screenConfigs.Add(config);
			UnityEngine.Debug.Log("[Helpshift] " + screen + " " + JsonConvert.SerializeObject(config));
			SdkRunner.Later(() =>
			{
				Send("helpshiftSessionBegan", "");
				SdkRunner.Later(() => Send("helpshiftSessionEnded", ""));
			});
		}

		public void showFAQs(Dictionary<string, object> config) { OpenSession("faqs", config); }
		public void showFAQSection(string sectionPublishId, Dictionary<string, object> config) { OpenSession("faqSection:" + sectionPublishId, config); }
		public void showSingleFAQ(string questionPublishId, Dictionary<string, object> config) { OpenSession("singleFAQ:" + questionPublishId, config); }
		public void showConversation(Dictionary<string, object> config) { OpenSession("conversation", config); }

		public void updateMetaData(Dictionary<string, object> metaData)
		{
			this.metaData = metaData;
		}

		public void checkIfConversationActive()
		{
			SdkRunner.Later(() => Send("didCheckIfConversationActive", conversationActive ? "true" : "false"));
		}

		public void requestUnreadMessagesCount(bool isAsync)
		{
			SdkRunner.Later(() => Send("didReceiveUnreadMessagesCount", unreadMessagesCount.ToString()));
		}
	}

	public class HelpshiftUser
	{
		public readonly string identifier;
		public readonly string email;
		public readonly string name;
		public readonly string authToken;

		HelpshiftUser(Builder builder)
		{
			identifier = builder.identifier;
			email = builder.email;
			name = builder.name;
			authToken = builder.authToken;
		}

		public class Builder
		{
			internal readonly string identifier;
			internal readonly string email;
			internal string name;
			internal string authToken;

			public Builder(string identifier, string email)
			{
				this.identifier = identifier;
				this.email = email;
			}

			public Builder setName(string name)
			{
				this.name = name;
				return this;
			}

			public Builder setAuthToken(string authToken)
			{
				this.authToken = authToken;
				return this;
			}

			public HelpshiftUser build()
			{
				return new HelpshiftUser(this);
			}
		}
	}

	/// <summary>An inbox message; the stand-in's inbox stays empty, so none is ever made.</summary>
	public class HelpshiftInboxMessage
	{
	}
}

namespace HSMiniJSON
{
	/// <summary>Parses JSON text into Dictionary&lt;string, object&gt;, List&lt;object&gt;, string, long, double, bool or null.</summary>
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null)
				return null;
			try
			{
				var reader = new JsonTextReader(new StringReader(json));
				reader.DateParseHandling = DateParseHandling.None;
				return Convert(JToken.ReadFrom(reader));
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object Convert(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Object:
					var dic = new Dictionary<string, object>();
					foreach (var p in ((JObject)token).Properties())
						dic[p.Name] = Convert(p.Value);
					return dic;
				case JTokenType.Array:
					var list = new List<object>();
					foreach (var item in (JArray)token)
						list.Add(Convert(item));
					return list;
				case JTokenType.Integer:
					return token.Value<long>();
				case JTokenType.Float:
					return token.Value<double>();
				case JTokenType.Boolean:
					return token.Value<bool>();
				case JTokenType.String:
					return (string)token;
				case JTokenType.Null:
				case JTokenType.Undefined:
					return null;
				default:
					return token.ToString();
			}
		}
	}
}
