/*
 * Runs stage fourteen. The right tenkey code hides the keypad and makes the hexagonal box
 * tappable, the pickups give items 0 and 1, and using the held jewel clears the stage once. The
 * opening text is a single line shown directly rather than a conversation advanced line by line.
 */
using UnityEngine;
using System.Collections;
using GameTextData;

using System;
using System.Linq;


public class Stage14 : GameManager
{
    [SerializeField] private tk2dSprite bgTenkey;
    [SerializeField] private tk2dSprite jewel;
    [SerializeField] private tk2dSprite bgHexaBox;
    [SerializeField] private tk2dSprite hexaBox;

    private bool isSetJewel;
    private string[] startSerif;
    private bool startEnd;
    private bool isShowAnnouns;
    
    //遅延させる処理（Text
    private IEnumerator LateSetSerif()
    {
        yield return new WaitForSeconds(0.2f);
        if(ConverSation != null) ConverSation();
    }

	protected override void TouchAction2D(Transform _hit)
	{
	}
    
    protected override void AnswerCheckForTenkey()
    {
        // The taps must match the answer in both length and order.
        if(tenkeyAnswer.SequenceEqual(tapTenkeyCount))
        {
            MatchTenkey();
        }
        else
        {
            StartCoroutine(UnMatcTenkey());
        }
    }
    
    protected override void MatchTenkey()
    {
        base.MatchTenkey();
        TenkeyInVail();

        MyExtention.SetActive(bgTenkey, false);
        // hexaBox takes taps only after a correct code.
        MyExtention.VailCollider(hexaBox);

        serifManager.SetText(LoadCommomSerif(9));
    }
    
    private void GetCross(Transform _hit)
    {
        MyExtention.SetActive(_hit, false);
        itemManager.ItemGet(0, SoundSwitch.ON, ItemManager.ScreenUp.On);
    }
    
    private void GetJewel(Transform _hit)
    {
        MyExtention.SetActive(_hit, false);
        itemManager.ItemGet(1, SoundSwitch.ON, ItemManager.ScreenUp.On);
    }
    
    private void SetJewel()
    {
        // This guard keeps StageClear from running twice; the jewel must also be held, and it is
        // spent first.
        if(isSetJewel)          return;

        if(itemManager.UseItemCheck("st14_jewel", false))
        {
            itemManager.UseItemViewDisable("st14_jewel");
            isSetJewel = true;
            StageClear();
        }
    }
    
    protected override void SetStartSerif()//最初の台詞 一行目
    {
        string serif = LoadStageConversation(0, startSerifCount);
        CharaName chara = LoadStageConversationChara(0, startSerifCount);
        CharaFaceType face = LoadStageFace(0, startSerifCount);

        // The single opening line goes straight to the upper text box and the start is marked
        // finished at once, so no advance button is used.
        serifManager.EnableUpSerif(serif, chara);
        startEnd = true;
        ConverSation = null;
    }
    
    protected override void St14HexaBoxSerif()
    {
        serifManager.SetO_Gami();
        if(isTenkeyMatch)        serifManager.SetText(LoadCommomSerif(9));
        else                        base.St14HexaBoxSerif();
    }
}
