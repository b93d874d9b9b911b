/*
 * Shows one promoted game in the panel's grid. Init sets the icon, title, installed marker and
 * alert marker, and keeps the game id that the panel's sub-game handler uses to find the game.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Common
{
	public class MoreGamesSubGameElement : MonoBehaviour
	{
		#region Properties
		public string GameId { get; private set; }
		#endregion

		#region Variables
		[SerializeField]
		private CanvasGroup canvasGroup;
		[SerializeField]RawImage rawImage;
		[SerializeField]
		private Button button;
		[SerializeField]
		private Text text;
		[SerializeField]
		private GameObject playIcon;
		[SerializeField]
		private GameObject alertIcon;
		#endregion

		#region MonoBehaviour
		private void Awake()
		{
		}

		private void Start()
		{

		}

		public void Init(string gameId, Texture texture, string title, bool play, bool alert)
		{
			GameId = gameId;
			rawImage.texture = texture;
			text.text = title;
			playIcon.SetActive(play);
			alertIcon.SetActive(alert);
		}

		#endregion
	}
}
