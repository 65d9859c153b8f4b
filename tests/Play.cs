using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a new run of the host: no scene, no prefs, time scale 1, no store
/// listeners, and what is printed kept in output.
/// </summary>
public abstract class Play {
	protected StringWriter output = new StringWriter ();

	protected Play () {
		Engine.Reset ();
		Soomla.Store.StoreEvents.OnItemPurchased = null;
		Soomla.Store.StoreEvents.OnSoomlaStoreInitialized = null;
		Console.SetOut (output);
	}

	protected static T Find<T> () where T : UnityEngine.Object {
		return UnityEngine.Object.FindObjectOfType<T> ();
	}

	/// <summary>
	/// Opens level n and closes its objective dialog.
	/// </summary>
	protected static GameplayScript Level (int n) {
		PlayerPrefs.SetInt ("CurrentLevel", n);
		Scenes.Open ("Level" + n);
		Find<ObjectiveDialogScript> ().OkButtonClicked ();
		return Find<GameplayScript> ();
	}

	protected static void Loads (string level) {
		Engine.Step (0);
		Assert.Equal (level, Application.loadedLevelName);
	}

	protected static bool[] Shown (params GameObject[] objects) {
		return objects.Select (o => o.activeSelf).ToArray ();
	}

	protected static Collider Tagged (string tag) {
		GameObject o = Scenes.Make (tag);
		o.tag = tag;
		return o.AddComponent<BoxCollider> ();
	}

	/// <summary>
	/// The script on a new object, each of its public GameObject and component fields set to a new
	/// blank object named after the field, as a scene would set them.
	/// </summary>
	protected static T Build<T> () where T : MonoBehaviour, new () {
		T script = Scenes.Make (typeof (T).Name).AddComponent<T> ();
		foreach (var field in typeof (T).GetFields ()) {
			if (field.IsStatic || field.GetValue (script) != null)
				continue;
			GameObject o = Scenes.Make (field.Name);
			if (field.FieldType == typeof (GameObject))
				field.SetValue (script, o);
			else if (typeof (Component).IsAssignableFrom (field.FieldType))
				field.SetValue (script, field.FieldType == typeof (Transform) ? o.transform
					: typeof (GameObject).GetMethod ("AddComponent").MakeGenericMethod (field.FieldType).Invoke (o, null));
		}
		return script;
	}
}
