/*
 * Title screen. Awake makes sure the fade overlay is active. The opening text fades in while the
 * advance button is blocked. On advance, the overlay fades to opaque and the Stage1 scene loads.
 */
using UnityEngine;

/// オープニング
public class Opening : MonoBehaviour {
	[SerializeField]
	private UISprite fadeSprite;
	[SerializeField]
	private UISprite adbanceBtn;//タイトル
	[SerializeField]
	private UISprite opText;
	private int tapCount = 0;
	
	[SerializeField]
	private tk2dSprite bgImage;
	
	private bool screenChanged = false;

	void Awake() {
		if(!MyExtention.ActiveSelf(fadeSprite))fadeSprite.SetActive(true);
	}
	
    void FadeIntext() {
		MyExtention.Invaild(adbanceBtn);//ボタン操作不能
		MyExtention.InVisible(opText);
		
		StartCoroutine(MyEffect.AlphaFade(opText, 1f, 255f, () => {
			MyExtention.Vaild(adbanceBtn);
		}));
	}

	void GoToSt1() {//passStage
		// The flag makes repeat calls return early, so a second tap cannot start another fade or
		// load.
		if (screenChanged) return;
		screenChanged = true;
		
		MyExtention.VailCollider(fadeSprite);

		StartCoroutine(
			MyEffect.AlphaFade(fadeSprite, 1.5f, 255f, () => {
				MyExtention.InVailCollider(fadeSprite);
				Application.LoadLevel("Stage1");
			})
		);
	}
}
