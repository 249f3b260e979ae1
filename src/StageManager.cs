using UnityEngine;

public class StageManager : MonoBehaviour {
	/// <summary>
	/// Keeps the highest stage number cleared, read from the scene's name (StageN).
	/// </summary>
	public void Save() {
		int stageNo = int.Parse(Application.loadedLevelName.Substring("Stage".Length));
		if (PlayerPrefs.GetInt("ClearStage") < stageNo) {
			PlayerPrefs.SetInt("ClearStage", stageNo);
		}
	}
}
