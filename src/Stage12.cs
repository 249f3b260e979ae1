/*
 * Runs stage twelve. Tapping the liquid once turns it pink, and a second tap collects it as an
 * item. A right-button tap at button state 16 advances the Maria conversation, and the correct
 * tenkey code clears the stage at once. Conversations are advanced one line per call through the
 * ConverSation delegate, with a counter choosing each line until the last line clears the
 * delegate. The bottle and book serifs pick their text from the liquid and hint flags.
 */
using UnityEngine;
using System.Collections;
using GameTextData;

using System;
using System.Linq;

public partial class Stage12 : GameManager
{
    [SerializeField] private tk2dSprite bookHint;
    [SerializeField] private tk2dSprite liquid;
    [SerializeField] private tk2dSprite bottle;
    [SerializeField] private tk2dSprite bgTenkey;
    
    private bool isShowHint;
    private bool isGetPinkLiquid;
    private bool isAddLiquid;
    
    private bool isEndMariaEvent;
    private int mariaEventCount;
    
    private string[] startSerif;

    private bool startEnd;
    private bool isShowAnnouns;
    
    private IEnumerator LateSetSerif()
    {
        yield return new WaitForSeconds(0.2f);
        if(ConverSation != null) ConverSation();
    }
	
	protected override void TouchAction2D(Transform _hit)
	{
		// The Maria conversation can only be reached from BtnRight while btnManager.StateNo is 16.
		if(_hit.name == "BtnRight" && btnManager.StateNo == 16)
		{
			MariaSerif();
		}
	}
    
    protected override void AnswerCheckForTenkey()
    {
        // The taps must equal the answer in both length and order.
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

        // The tenkey background is hidden and the stage clears directly, with no item step in
        // between.
        MyExtention.SetActive(bgTenkey, false);

        StageClear();
    }
    
    private void TapLiquidAction()
    {
        // The first tap recolors the liquid; any later tap tries to collect it.
        if(isAddLiquid)         GetPinkLiquid();
        else                    ChangeLquidColor();
    }
    
    private void ChangeLquidColor()
    {
        // The liquid turns pink.
        StartCoroutine(MyEffect.ColorFade(liquid, 0.6f, 255f, 105f, 180f, null));
        isAddLiquid = true;
    }
    
    private void GetPinkLiquid()
    {
        // Stops item 0 from being collected twice on repeated taps.
        if(isGetPinkLiquid) return;
        itemManager.ItemGet(0, SoundSwitch.ON, ItemManager.ScreenUp.On);
        isGetPinkLiquid = true;
    }
    
    protected override void MariaSerif()
    {
        // Once isEndMariaEvent is set this assignment stops, but any other pending conversation is
        // still advanced.
        if(!isEndMariaEvent)    ConverSation = MariaEvent;
        if(ConverSation != null) ConverSation();
    }
    
    private void MariaEvent()
    {
        string serif = LoadStageConversation(1, mariaEventCount);
        CharaName chara = LoadStageConversationChara(1, mariaEventCount);
        CharaFaceType face = LoadStageFace(1, mariaEventCount);

        serifManager.SetText(serif);
        serifManager.SetCharacter(chara);
        serifManager.SetCharaFace(chara, face);

        if(mariaEventCount == 0)
        {
            setModeForGimmic = OnUpSerif.OFF;
            serifManager.EnableUpSerif(string.Empty, CharaName.O_gami);
            serifManager.EnabledAdbanceBtn();
        }
        else if(mariaEventCount == GetSerifLength(1))
        {
            setModeForGimmic = OnUpSerif.On;
            serifManager.DisabledAdbanceBtn();
            isEndMariaEvent = true;
            ConverSation = null;        
        }
        
        mariaEventCount++;
    }
    
    protected override void SetStartSerif()//最初の台詞 一行目
    {
        string serif = LoadStageConversation(0, startSerifCount);
        CharaName chara = LoadStageConversationChara(0, startSerifCount);
        CharaFaceType face = LoadStageFace(0, startSerifCount);

        serifManager.SetText(serif);
        serifManager.SetCharacter(chara);
        serifManager.SetCharaFace(chara, face);


        if(startSerifCount == 0) //開始シーン
        {
            setModeForGimmic = OnUpSerif.OFF;
            // This stage also hides the characters when the opening script starts.
            serifManager.HideChara();
            serifManager.EnableUpSerif(string.Empty, CharaName.O_gami);
            serifManager.EnabledAdbanceBtn();
        }
        else if(startSerifCount == GetSerifLength(0))
        {
            setModeForGimmic = OnUpSerif.On;
            serifManager.DisabledAdbanceBtn();
            startEnd = true;
            ConverSation = null;
        }

        startSerifCount++;
    }
    
    protected override void St12BottleSerif()
    {
        serifManager.SetO_Gami();
        if(isGetPinkLiquid)     serifManager.SetText(LoadStageSerif(4));
        else if(isAddLiquid && !isGetPinkLiquid)
        {
            serifManager.SetText(LoadStageSerif(3));
        }
        else                                    base.St12BottleSerif();
    }
    
    protected override void St12BookSerif()
    {
        serifManager.SetO_Gami();
        if(isShowHint)          serifManager.SetText(LoadStageSerif(1));
        else                    base.St12BookSerif();
    }
}
