using UnityEngine;
using System.Collections;
using GameTextData;

/// <summary>
/// The item box: each slot (itemBox0..) holds an item by name, a tap selects it, and using the
/// selected item takes it out of the box.
/// </summary>
public class ItemManager : MonoBehaviour {
	public enum ScreenUp { On, OFF }

	[SerializeField] private UISprite[] itemBox;
	[SerializeField] private UISprite selectItem;
	[SerializeField] private UISprite screenUpItem;
	[SerializeField] private SerifManager serifManager;
	[SerializeField] private AudioSource getSound;
	private string[] items;
	private int selectNo = -1;
	//会話中はアイテムボックスを触れない
	private bool isProtect;

	private void Awake() {
		items = new string[itemBox.Length];
	}

	/// <summary>
	/// Puts item _no of the stage into the first empty slot; ScreenUp.On shows it large for a second.
	/// </summary>
	public void ItemGet(int _no, SoundSwitch _sound, ScreenUp _screenUp) {
		string item = TextTable.ItemName[MyAction.GetSceneName()][_no];
		int slot = System.Array.IndexOf(items, null);
		items[slot] = item;
		itemBox[slot].spriteName = item;
		if (_sound == SoundSwitch.ON) {
			getSound.Play();
		}
		if (_screenUp == ScreenUp.On) {
			StartCoroutine(ShowScreenUp(item));
		}
	}
	private IEnumerator ShowScreenUp(string _item) {
		screenUpItem.spriteName = _item;
		screenUpItem.SetActive(true);
		yield return new WaitForSeconds(1f);
		screenUpItem.SetActive(false);
	}

	public void SelectItem(Transform _hit) {
		int slot = System.Array.FindIndex(itemBox, b => b.transform == _hit);
		if (isProtect || slot < 0 || items[slot] == null) {
			return;
		}
		selectNo = slot;
		selectItem.spriteName = items[slot];
	}

	/// <summary>
	/// True when the selected item is _name; otherwise the no-effect line shows if _failLine.
	/// </summary>
	public bool UseItemCheck(string _name, bool _failLine = true) {
		if (selectNo >= 0 && items[selectNo] == _name) {
			return true;
		}
		if (_failLine) {
			serifManager.SetText(TextTable.CommonSerif[0]);
		}
		return false;
	}
	public void UseItemViewDisable(string _name) {
		int slot = System.Array.IndexOf(items, _name);
		if (slot < 0) {
			return;
		}
		items[slot] = null;
		itemBox[slot].spriteName = string.Empty;
		if (slot == selectNo) {
			selectNo = -1;
			selectItem.spriteName = string.Empty;
		}
	}

	public void EnableItemBoxProtect() {
		isProtect = true;
	}
	public void DisableItemBoxProtect() {
		isProtect = false;
	}
}
