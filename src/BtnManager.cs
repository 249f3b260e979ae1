using UnityEngine;
using GameTextData;

/// <summary>
/// The rooms of the stage (StateNo is the one shown), the gimmick views opened over them, the
/// navigation buttons and the defence layer that holds taps off.
/// </summary>
public class BtnManager : MonoBehaviour {
	[SerializeField] private GameObject[] room;
	[SerializeField] private GameObject[] gimmic;
	[SerializeField] private UIManager uiManager;
	[SerializeField] private AudioSource moveSound;
	//移動ボタン
	public UISprite[] btn;
	//入力防止
	public UISprite uIDefenceCollider;

	private int preStateNo;
	private GameObject openGimmic;

	public int StateNo { get; private set; }

	/// <summary>
	/// The defence layer is up while it is shown and its collider is on.
	/// </summary>
	public bool isDefence {
		get { return uIDefenceCollider.ActiveSelf() && uIDefenceCollider.collider2D.enabled; }
	}

	private void Awake() {
		for (int index = 0; index < room.Length; index++) {
			room[index].SetActive(index == StateNo);
		}
		for (int index = 0; index < gimmic.Length; index++) {
			gimmic[index].SetActive(false);
		}
		uiManager.MapMarkSetter(StateNo);
	}

	#region Defence
	public void EnableDefence() {
		uIDefenceCollider.SetActive(true);
		uIDefenceCollider.VailCollider();
	}
	public void DisableDefece() {
		uIDefenceCollider.InVailCollider();
	}
	#endregion

	#region Btns
	public void VaildBtns() {
		for (int index = 0; index < btn.Length; index++) {
			btn[index].Vaild();
		}
	}
	public void InVaildBtns() {
		for (int index = 0; index < btn.Length; index++) {
			btn[index].Invaild();
		}
	}
	public void InVailUIBtns() {
		for (int index = 0; index < btn.Length; index++) {
			btn[index].InVailCollider();
		}
	}

	/// <summary>
	/// BtnLeft and BtnRight go round the rooms, BtnReturn goes back to the room before, and
	/// BtnClose closes the gimmick view.
	/// </summary>
	public void TouchBtn(Transform _hit) {
		if (_hit.name == "BtnLeft") {
			OptionalRroomToMove(StateNo, (StateNo + room.Length - 1) % room.Length, SoundSwitch.ON);
		} else if (_hit.name == "BtnRight") {
			OptionalRroomToMove(StateNo, (StateNo + 1) % room.Length, SoundSwitch.ON);
		} else if (_hit.name == "BtnReturn") {
			OptionalRroomToMove(StateNo, preStateNo, SoundSwitch.ON);
		} else if (_hit.name == "BtnClose") {
			GimmicClose(true);
		}
	}
	#endregion

	#region Move
	public void OptionalRroomToMove(int _from, int _to, SoundSwitch _sound) {
		room[_from].SetActive(false);
		room[_to].SetActive(true);
		preStateNo = _from;
		StateNo = _to;
		uiManager.MapMarkSetter(_to);
		if (_sound == SoundSwitch.ON) {
			moveSound.Play();
		}
	}

	/// <summary>
	/// Opens the gimmick view of that name over the room.
	/// </summary>
	public void GimmicAction(string _name, SoundSwitch _sound) {
		openGimmic = System.Array.Find(gimmic, g => g.name == _name);
		openGimmic.SetActive(true);
		if (_sound == SoundSwitch.ON) {
			moveSound.Play();
		}
	}
	public void GimmicClose(bool _sound) {
		if (openGimmic != null) {
			openGimmic.SetActive(false);
			openGimmic = null;
		}
		if (_sound) {
			moveSound.Play();
		}
	}
	#endregion
}
