// Stand-in for Unity's UI (UnityEngine.UI): an Image and a Text that hold what the scripts set.
using System;

namespace UnityEngine.UI {

	public class Image : Behaviour {
		public Sprite sprite;
		float fill = 1;

		/// <summary>
		/// Kept in 0..1, as Unity does.
		/// </summary>
		public float fillAmount {
			get { return fill; }
			set { fill = Math.Clamp (value, 0f, 1f); }
		}
	}

	public class Text : Behaviour {
		public string text = "";
	}
}

// Stand-in for Unity's social platforms API: the namespace only, which GameFailScript names.
namespace UnityEngine.SocialPlatforms {
}
