// Stand-in for Unity's UI (UnityEngine.UI) and social (UnityEngine.Social, UnityEngine.SocialPlatforms)
// APIs: the widgets hold their values, nothing is drawn; Social hands each call to the active platform.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.UI {

	public class Slider : Behaviour {
		public float value;
	}

	/// <summary>A press is a call of the handler that the button's click runs.</summary>
	public class Button : Behaviour {
		public bool interactable = true;
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Text : Behaviour {
		public string text;
	}
}

namespace UnityEngine.SocialPlatforms {

	public interface ILocalUser {
		bool authenticated { get; }
		void Authenticate (Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore (long score, string board, Action<bool> callback);
	}
}

namespace UnityEngine {

	public static class Social {
		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore (long score, string board, Action<bool> callback) {
			Active.ReportScore (score, board, callback);
		}
	}
}
