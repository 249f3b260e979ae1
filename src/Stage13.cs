/*
 * Runs stage thirteen. Using the held jewel clears the stage. The ring is picked up once, and
 * breaking it adds item 1 and disables the st13_ring_up view. The box conversation runs once,
 * advanced through the ConverSation delegate, and keeps the item box protected from its first line
 * to its last. The inherited serifs for two other objects are replaced by fixed stage lines.
 */
using UnityEngine;
using System.Collections;
using GameTextData;



public class Stage13 : GameManager
{
    [SerializeField] private tk2dSprite dust;
    [SerializeField] private tk2dSprite setJewel;

    private bool isSetJewel;
    private bool isRemoveDust;
    private bool isGetRing;
    
    private bool isEndBoxEvent;
    private int boxEventCount;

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
    
    private void SetJewel()
    {
        // isSetJewel stops a second use after the stage has been cleared.
        if(isSetJewel)          return;

        
        // The jewel must be held; it is spent before StageClear runs.
        if(itemManager.UseItemCheck("st13_jewel", false))
        {
            itemManager.UseItemViewDisable("st13_jewel");
            isSetJewel = true;
            StageClear();
        }
    }
    
    private void BrakeUpRing()
    {
        // Adds item 1 and disables the st13_ring_up item view.
        itemManager.ItemGet(1, SoundSwitch.ON, ItemManager.ScreenUp.On);
        itemManager.UseItemViewDisable("st13_ring_up");
    }
    
    private void GetRing(Transform _hit)
    {
        // The tapped ring is hidden and item 0 is added only on the first tap.
        if(isGetRing)           return;
        
        MyExtention.SetActive(_hit, false);
        itemManager.ItemGet(0, SoundSwitch.ON, ItemManager.ScreenUp.On);
        isGetRing = true;
    }
    
    private void BoxEvent()
    {
        // After its last line, the box conversation cannot start again.
        if(isEndBoxEvent)   return;
        
        
        ConverSation = BoxEventSerif;
        ConverSation();
    }
    
    private void BoxEventSerif()
    {
        string serif = LoadStageConversation(1, boxEventCount);
        CharaName chara = LoadStageConversationChara(1, boxEventCount);
        CharaFaceType face = LoadStageFace(1, boxEventCount);

        serifManager.SetText(serif);
        serifManager.SetCharacter(chara);
        serifManager.SetCharaFace(chara, face);

        // Item box protection starts with dialogue mode on the first line and is released with it
        // on the last, so it covers the whole conversation.
        if(boxEventCount == 0)
        {
            setModeForGimmic = OnUpSerif.OFF;
            itemManager.EnableItemBoxProtect();
            serifManager.EnableUpSerif(string.Empty, CharaName.O_gami);
            serifManager.EnabledAdbanceBtn();
        }
        else if(boxEventCount == GetSerifLength(1))
        {
            setModeForGimmic = OnUpSerif.On;
            serifManager.DisabledAdbanceBtn();
            itemManager.DisableItemBoxProtect();
            isEndBoxEvent = true;
            ConverSation = null;        
        }
        
        boxEventCount++;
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
    
    protected override void St13DustInBoxSerif()
    {
        serifManager.SetO_Gami();
        if(isRemoveDust)          serifManager.SetText(LoadStageSerif(1));
        else                        base.St13DustInBoxSerif();
    }
    
    protected override void St11BornSerif()
    {
        serifManager.SetO_Gami();
        serifManager.SetText(LoadStageSerif(6));
    }
    
    protected override void St12BookSerif()
    {
        serifManager.SetO_Gami();
        serifManager.SetText(LoadStageSerif(7));
    }
}
