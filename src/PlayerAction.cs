using UnityEngine;

//プレイヤーの操作
public class PlayerAction : MonoBehaviour {
	/// <summary>
	/// While it is on, a swipe reaches the stage's JudgeSwipe.
	/// </summary>
	public bool isSwipe { get; private set; }

	public void SwipeON() {
		isSwipe = true;
	}
	public void SwipeOFF() {
		isSwipe = false;
	}
}
