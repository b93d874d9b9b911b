// Stand-in for Unity's Camera (UnityEngine; no rendering): viewport rect, pixel size from the stand-in Screen, aspect
// and the orthographic size.
namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3 }

	public class Camera : Behaviour
	{
		float? m_Aspect;

		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float depth { get; set; }
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; } = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);

		/// <summary>Normalised viewport rect (0..1 of the screen).</summary>
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		/// <summary>The viewport in screen pixels, clipped to the screen, edges rounded to whole pixels.</summary>
		public Rect pixelRect
		{
			get
			{
				Rect r = rect;
				float w = Screen.width, h = Screen.height;
				float x0 = Mathf.Round(Mathf.Clamp01(r.xMin) * w), x1 = Mathf.Round(Mathf.Clamp01(r.xMax) * w);
				float y0 = Mathf.Round(Mathf.Clamp01(r.yMin) * h), y1 = Mathf.Round(Mathf.Clamp01(r.yMax) * h);
				return Rect.MinMaxRect(x0, y0, Mathf.Max(x0, x1), Mathf.Max(y0, y1));
			}
			set
			{
				float w = Screen.width, h = Screen.height;
				rect = new Rect(value.x / w, value.y / h, value.width / w, value.height / h);
			}
		}

		public int pixelWidth => (int)pixelRect.width;
		public int pixelHeight => (int)pixelRect.height;

		/// <summary>Width / height of the pixel rect unless set; ResetAspect returns to that.</summary>
		public float aspect
		{
			get
			{
				if (m_Aspect.HasValue)
					return m_Aspect.Value;
				Rect p = pixelRect;
				return p.height > 0f ? p.width / p.height : 1f;
			}
			set { m_Aspect = value; }
		}

	}
}
