/*
 * Copies development values set in the inspector (the live flag, game id, language and,
 * optionally, a background colour) into the MoreGames.Config passed to InitConfig.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
	/// <summary>
	/// Supplies development settings for the "More Games" configuration.
	/// </summary>
	public class MoreGamesDev : MonoBehaviour
	{
		[SerializeField]
		bool live;

		[SerializeField]
		string gameId = "occw";
		[SerializeField]
		SystemLanguage language = SystemLanguage.English;

		[SerializeField]
		bool setBackgroundColor;
		[SerializeField]
		Color backgroundColor = Color.grey;


		[Header("Editor only settings")]
		[SerializeField]
		bool localJson;

		[SerializeField]
		List<string> installedGameIds;

		void Awake()
		{
		}

		void Start()
		{
		}

		public void InitConfig(MoreGames.Config config)
		{
			config.live = live;

			config.gameId = gameId;
			config.language = language;

			// If this is unticked, the config keeps its existing background colour and the grey
			// default here is never written.
			if (setBackgroundColor)
				config.backgroundColor = backgroundColor;
		}
	}
}
