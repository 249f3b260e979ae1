using UnityEngine;

/// <summary>
/// One instance a scene, reached through Instance once it has woken.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	public static T Instance { get; private set; }

	protected virtual void Awake() {
		Instance = this as T;
	}
}
