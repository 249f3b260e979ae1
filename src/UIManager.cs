/*
 * Central UI controller for a stage, reached as a singleton. On Start it activates every listed
 * object and, after 0.2 seconds, fades out the fadeAnime cover, then turns off defence and the
 * cover's collider. It also offers sprite fade helpers, the map marker, the announcement panel,
 * hint and input toggles, and scene transitions. The screenchenge flag lets only the first
 * transition request load a scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class UIManager : Singleton<UIManager> {
	/// <summary>
	/// Objects forced active at Start. Entry 1 is the joint object used by ShowJoint, Next_Secene
	/// and Retry_Secene.
	/// </summary>
	[SerializeField] private GameObject[] inActivs;
	[SerializeField] private BtnManager btnManager;
	[SerializeField] private SerifManager serifManager;
	[SerializeField] private StageManager stageManager;
	[SerializeField] private AdWebViewMenu hintObj;
	[SerializeField] private GameObject hint;
	[SerializeField] private GameManager gameManager;
	[SerializeField] private UISprite jointStageNo;
	[SerializeField] private UISprite menuStageNo;
	[SerializeField] private UISprite menuCloseBtn;
	[SerializeField] private UIPanel map;
	[SerializeField] private tk2dSprite mapBtn;
	[SerializeField] private UISprite[] mapCloseBtn;
	[SerializeField] private UISprite[] mapMark;
	private int nowStage;
	/// <summary>
	/// Set when a scene load is requested. After that, Next_Secene, Retry_Secene and SelectSecene
	/// return before loading.
	/// </summary>
	private bool screenchenge;
	public UISprite fadeAnime;

	[SerializeField] private UIPanel clearBtns;
	private GameObject closeBigBannerBtn;
	[SerializeField] private tk2dSprite locationName;
	[SerializeField] private GameObject uiInput;
	[SerializeField] private UIInput playerInput;
	[SerializeField] private UISprite[] menuBottomBtns;
	private string addifficulty;

	[SerializeField] private UISprite announsArrow1;
	[SerializeField] private UISprite rock;

	[SerializeField] private UI2DSprite[] eventPicture;

	[SerializeField] private UISprite folEye;
	[SerializeField] private SpriteRenderer collectionAnnouns;

	[SerializeField] private tk2dSprite mapShowBtn;
	[SerializeField] private UISprite[] announsUI;
	[SerializeField] private UIPanel announs;
	[SerializeField] private UILabel announsText;
	
	public GameObject[] InActivs {
		get { return this.inActivs; }
	}
	public tk2dSprite MapBtn {
		get { return this.mapBtn; }
	}
	public UIPanel ClearBtns {
		get { return this.clearBtns; }
	}

	public UISprite AnnounsArrow1 {
		get { return this.announsArrow1; }
	}
	public UISprite Rock {
		get { return this.rock; }
	}

	public UI2DSprite[] EventPicture {
		get { return this.eventPicture; }
	}

	public UISprite FolEye {
		get { return this.folEye; }
	}
	public SpriteRenderer CollectionAnnouns {
		get { return this.collectionAnnouns; }
	}


	private void Start() {
		Avtivation();
		StartCoroutine(DisableJoint());
	}

	private void Avtivation() {
		for (int index = 0; index < inActivs.Length; index++) {
			// Null entries and entries already active are skipped.
			if (this.inActivs[index] != null && !this.inActivs[index].activeSelf) {
				this.inActivs[index].SetActive(true);
			}
		}
	}
	private void HintOff() {
		hint.SetActive(false);
	}
	
	private IEnumerator DisableJoint() {
		yield return new WaitForSeconds(0.2f);
		// Defence and the cover's collider are turned off only when the 1.5 second fade to
		// transparent completes.
		StartCoroutine(MyEffect.AlphaFade(fadeAnime, 1.5f, 0, () => {
			btnManager.DisableDefece();
			fadeAnime.InVailCollider();
		}));
	}
	private void VailMenuBtn() {
		menuCloseBtn.VailCollider();
	}
	
	#region Map
	/// <summary>
	/// Fades the sprite to transparent, then disables its 3D and 2D colliders, checking each one
	/// separately for null.
	/// </summary>
	public void StartFadeEffect(UISprite _sprite, float _time = 1) {
		if (!_sprite.gameObject.activeSelf) {
			_sprite.gameObject.SetActive(true);
		}
		StartCoroutine(MyEffect.AlphaFade(_sprite, _time, 0, () => {
			if (_sprite.collider != null) {
				_sprite.collider.enabled = false;
			}
			if (_sprite.collider2D != null) {
				_sprite.collider2D.enabled = false;
			}
		}));
	}
	public void EndFadeEffect(UISprite _sprite, float _time = 1) {
		if (!_sprite.gameObject.activeSelf) {
			_sprite.gameObject.SetActive(true);
		}
		// Unlike StartFadeEffect, the colliders are enabled before the fade, so the sprite takes
		// touches while it is still appearing.
		if (_sprite.collider != null) {
			_sprite.collider.enabled = true;
		}
		if (_sprite.collider2D != null) {
			_sprite.collider2D.enabled = true;
		}
		StartCoroutine(MyEffect.AlphaFade(_sprite, _time, 255, null));
	}
	public void DisableClearBtn() {
		clearBtns.SetActive(false);
		// The clear buttons are hidden before the save call.
		stageManager.Save();
	}
	#endregion Map

	public void MapMarkSetter(int _no) {
		// A value of 13 or more disables the map button and leaves the markers unchanged. A value
		// of 4 hides every marker, then shows mapMark[4]. A value outside the mapMark array
		// throws.
		if (_no >= 13) {
			mapShowBtn.Invaild();
		} else {
			mapShowBtn.Vaild();
			for (int index = 0; index < mapMark.Length; index++) {
				if (mapMark[index].ActiveSelf()) {
					mapMark[index].SetActive(false);
				}
			}
			mapMark[_no].SetActive(true);
		}
	}

	public IEnumerator FadeInAnnounsUI() {
		btnManager.EnableDefence();
		if (!announs.ActiveSelf()) {
			announs.SetActive(true);
		}
		// The text and every announs UI sprite start invisible. Only announsUI[0], which goes to a
		// partial alpha of 150, announsUI[1] and the text are faded back in.
		announsText.InVisible();
		for (int index = 0; index < announsUI.Length; index++) {
			announsUI[index].InVisible();
		}
		StartCoroutine(MyEffect.AlphaFade(announsUI[0], 0.6f, 150));
		StartCoroutine(MyEffect.AlphaFade(announsUI[1], 0.6f, 255));
		StartCoroutine(MyEffect.AlphaFade(announsText, 0.6f, 255));
		yield return new WaitForSeconds(0.8f);
		// The 0.8 second wait outlasts the 0.6 second fades, so the defence collider turns off
		// after the panel is fully shown.
		btnManager.uIDefenceCollider.InVailCollider();
	}

	public IEnumerator CloseAnnouns() {
		btnManager.DisableDefece();
		for (int index = 0; index < announsUI.Length; index++) {
			// This callback runs once per announs UI sprite, so with two sprites the panel is
			// deactivated and NendRectShow is called twice.
			StartCoroutine(MyEffect.AlphaFade(announsUI[index], 0.3f, 0, () => {
				announs.SetActive(false);
				AdManager.Instance.NendRectShow();
			}));
		}
		yield return StartCoroutine(MyEffect.AlphaFade(announsText, 0.6f, 0));
		// Runs after the slower 0.6 second text fade. The panel ends inactive whatever the
		// callbacks did.
		announs.SetActive(false);
	}

	public bool isViewHint { get; private set; }

	private void HintView(bool _view) {
		hint.SetActive(_view);
		hintObj.SetActive(_view);
		// Records the last value passed, so isViewHint matches the hint's active state as set
		// here.
		isViewHint = _view;
	}

	#region EnableUIInput
	public void EnableUIInput() {
		if (!uiInput.activeSelf) {
			uiInput.SetActive(true);
		}
	}
	public void DisableInput() {
		if (uiInput.activeSelf) {
			uiInput.SetActive(false);
		}
	}
	#endregion
	private void EnableMenuBtns() {
		for (int index = 0; index < menuBottomBtns.Length; index++) {
			menuBottomBtns[index].SetActive(true);
		}
	}
	private void DisableMenuBtns() {
		for (int index = 0; index < menuBottomBtns.Length; index++) {
			menuBottomBtns[index].SetActive(false);
		}
	}

	#region Joint
	public void ShowJoint() {
		inActivs[1].SetActive(true);
	}
	#endregion Joint
	#region GoScreen
	/// <summary>
	/// Does nothing until the joint object is active. The cover sprite then turns opaque black
	/// before the screenchenge check, so repeat calls still darken the screen.
	/// </summary>
	public void Next_Secene() {
		GameObject joint = inActivs[1];
		if (!joint.activeSelf) {
			return;
		}
		// The cover turns opaque black before the screenchenge check, so a repeated call still
		// darkens the screen.
		fadeAnime.SetActive (true);
		fadeAnime.color = new Color (0, 0, 0, 1f);

		if (screenchenge) {
			return;
		} else {
			screenchenge = true;
			joint.SetActive (false);
			// Loads the next scene by build index. The joint object is deactivated first.
			Application.LoadLevel (Application.loadedLevel + 1);
		}
	}
	/// <summary>
	/// Unlike Next_Secene, this does not require the joint to be active; it reloads the current
	/// scene.
	/// </summary>
	public void Retry_Secene() {
		GameObject joint = inActivs[1];
		fadeAnime.SetActive (true);
		fadeAnime.color = new Color (0, 0, 0, 1f);
		if (screenchenge) {
			return;
		}
		if (joint != null && joint.activeSelf) {
			joint.SetActive (false);
		}
		screenchenge = true;
		Application.LoadLevel (Application.loadedLevel);
	}
	public void GoToHome() {
		SelectSecene("Title");
	}
	public void SelectSecene(string SeceneName) {
		if (screenchenge) {
			return;
		}
		screenchenge = true;

		// screenchenge is already set, so calls made during the 0.8 second fade return. Without a
		// cover, the scene loads immediately.
		if (fadeAnime != null) {
			StartCoroutine(MyEffect.AlphaFade(fadeAnime, 0.8f, 255, () => {
				Application.LoadLevel (SeceneName);
			}));
		} else {
			Application.LoadLevel (SeceneName);
		}
	}
	#endregion GoScreen

	#region Hint
	public void ShowHint() {
		HintView(true);
	}
	public void HideHint() {
		HintView(false);
	}
	#endregion
}
