/*
 * Drives stage eleven's taps and fades. Coins are collected, and the door fades to black and then
 * out; only after that does tapping WordsClose clear the stage. The pipe sequence, the illness
 * overlay and the eye-opening effect are chained fades, with each coroutine step waiting for the
 * one before.
 */
using UnityEngine;
using System.Collections;
using GameTextData;



public class Stage11 : GameManager
{
    [SerializeField] private tk2dSprite bgPipeBase;
    [SerializeField] private tk2dSprite pipeBase;
    [SerializeField] private tk2dSprite[] upSidePipe;

    [SerializeField] private SpriteRenderer bgIllness;
	
    private int beetCount;
    private bool isEscape;
    /// <summary>
    /// Index 0 is the left nail and index 1 the right, as the nail serifs read them.
    /// </summary>
    private bool[] isRemoveNail = new bool[2];
    private int removeCount;
    private bool isGetPipe;
    
    private string[] startSerif;
    private bool startEnd;
    private bool isShowAnnouns;
    
    private IEnumerator LateSetSerif()
    {
        yield return new WaitForSeconds(0.2f);
        // Before the delayed conversation step, the map button is made invalid.
        MyExtention.Invaild(uiManager.MapBtn);
        if(ConverSation != null) ConverSation();
    }
    


    protected override void TouchAction2D(Transform _hit)
    {
        // isEscape is set only after FadeOutDoor finishes, so WordsClose does nothing until the
        // door is gone.
        if(_hit.name == "WordsClose" && isEscape)
        {
            StageClear();
        }
    }
    
    private void GetCoin(Transform _hit)
    {
        MyExtention.SetActive(_hit, false);
        itemManager.ItemGet(0, SoundSwitch.ON, ItemManager.ScreenUp.On);
    }
    
    private IEnumerator FadeOutDoor(Transform _hit)
    {
        tk2dSprite sprite = _hit.GetComponent<tk2dSprite>();
        // The color goes to black over one second, then the alpha fades out and the callback
        // deactivates the sprite; escape is allowed only after both steps.
        yield return StartCoroutine(MyEffect.ColorFade(sprite, 1f, 0f, 0f, 0f,null));
        yield return StartCoroutine(MyEffect.AlphaFade(sprite, 1f, 0f,() => MyExtention.SetActive(sprite, false)));
        isEscape = true;
    }
    
    private IEnumerator GetPipe()
    {        
        // Each yield waits for the previous fade: pipeBase fades out and back in, bgPipeBase stops
        // taking taps, then the first upper pipe fades out and the second fades in.
        yield return StartCoroutine(MyEffect.AlphaFade(pipeBase, 1f, 0f, null));
        yield return StartCoroutine(MyEffect.AlphaFade(pipeBase, 1f, 255f, null));
        MyExtention.InVailCollider(bgPipeBase);
        yield return StartCoroutine(MyEffect.AlphaFade(upSidePipe[0], 1f, 0f, null));
        yield return StartCoroutine(MyEffect.AlphaFade(upSidePipe[1], 1f, 255f, null));
    }
    
    private void FadeInIllness()
    {
        StartCoroutine(MyEffect.AlphaFade(bgIllness, 0.5f, 255f,null));
    }
    
    private void FadeOutIllness()
    {
        StartCoroutine(MyEffect.AlphaFade(bgIllness, 0.5f, 0f, null));
    }
    
    private IEnumerator OpenEye()
    {
        // EnableDefence and DisableDefece bracket the white fade-in and fade-out of tk2dFade.
        btnManager.EnableDefence();
        yield return StartCoroutine(MyEffect.ColorFade(tk2dFade,1,255,255,255,null));
        yield return StartCoroutine(MyEffect.AlphaFade(tk2dFade,1,0,null));
        btnManager.DisableDefece();
    }
    

    protected override void St11LeftNailSerif()
    {
        serifManager.SetO_Gami();
        if(isRemoveNail[0])     serifManager.SetText(LoadStageSerif(2));
        else                    base.St11LeftNailSerif();
    }
    
    protected override void St11RightNailSerif()
    {
        serifManager.SetO_Gami();
        if(isRemoveNail[1])    serifManager.SetText(LoadStageSerif(2));
        else                   base.St11RightNailSerif();
    }
}
