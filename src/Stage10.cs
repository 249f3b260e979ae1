/*
 * Runs stage ten's puzzle and dialogue logic on top of GameManager. Lighting both lamps breaks the
 * yellow ball, a correct tenkey code makes the shelf door and knife tappable, and using the key
 * item starts the closing entrance conversation. Each conversation is a method stored in
 * ConverSation and advanced one line per call, with its own counter choosing the line, until its
 * last line clears the delegate. The Volg conversation must end before the Folmeed one can start,
 * because each entry point checks both end flags. The entrance conversation ends in StageClear
 * when the collection check passes, and otherwise in the bad-end scene.
 */
using UnityEngine;
using System.Collections;
using GameTextData;

using System;
using System.Linq;



public partial class Stage10 : GameManager
{
    [SerializeField] private tk2dSprite[] zoomLamp;
    /// <summary>
    /// Index 0 is the left lamp's light and index 1 the right's, matching BeetLeftLamp and
    /// BeetRightLamp.
    /// </summary>
    [SerializeField] private tk2dSprite[] lampLight;
    [SerializeField] private tk2dSprite itemKinfe;
    [SerializeField] private tk2dSprite shelfDoor;
    [SerializeField] private tk2dSprite bgTenkey;
    [SerializeField] private tk2dSprite yellowBall;
    [SerializeField] private tk2dSprite bgKey;
    [SerializeField] private tk2dSprite bgFolmeed;
	
    
    private bool isBrakeBall;
    private bool isBeetLeft;
    private bool isBeetRight;
    
    /// <summary>
    /// Line index into stage conversation 3; EntranceEvent reads it and then increments it.
    /// </summary>
    private int entraceEventCount;
    
    /// <summary>
    /// Volg must end before Folmeed may start; FolmeedSerif and VolgSerif both check these two
    /// flags.
    /// </summary>
    private bool isEndFolEvent;
    private int folEventCount;
    
    private bool isEndVolgEvent;
    private int volgEventCount;
    
    private string[] startSerif;

    /// <summary>
    /// Set when the opening script of conversation 0 reaches its last line.
    /// </summary>
    private bool startEnd;
    private bool isShowAnnouns;
    
    //遅延させる処理（Text
    private IEnumerator LateSetSerif()
    {
        // Waits 0.2 seconds before running the pending conversation step, if one is assigned.
        yield return new WaitForSeconds(0.2f);
        if(ConverSation != null) ConverSation();
    }
	
	protected override void TouchAction2D(Transform _hit)
	{
	}
    
    protected override void AnswerCheckForTenkey()
    {
        // SequenceEqual compares taps to the answer element by element in order, so length and
        // order must both match; for an answer of 1,2,3, the taps 1,2 or 3,2,1 fail.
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
        // After the base handling, the tenkey is disabled and its background stops taking taps,
        // while the shelf door and knife become tappable.
        base.MatchTenkey();
        TenkeyInVail();

		MyExtention.InVailCollider(bgTenkey);
        MyExtention.VailCollider(shelfDoor);
        MyExtention.VailCollider(itemKinfe);
        
        serifManager.SetText(LoadCommomSerif(9));
    }
    
    private void TryOpenEntraceKey()
    {
        // Proceeds only when the st10_key_2 item is held; the key is spent and the entrance
        // conversation shows its first line at once.
        if(itemManager.UseItemCheck("st10_key_2", false))
        {
            itemManager.UseItemViewDisable("st10_key_2");
            ConverSation = EntranceEvent;
            ConverSation();
        }
    }
    
    private void BeetZoomLamp(Transform _hit)
    {
        // The lamp's side is read from the tapped object's name; a name containing neither Left
        // nor Right does nothing.
        if(_hit.name.Contains("Left"))
        {
            BeetLeftLamp();
        }
        else if(_hit.name.Contains("Right"))
        {
            BeetRightLamp();
        }
    }
    
    private void BeetLeftLamp()
    {
        isBeetLeft = true;
        MyExtention.SetActive(lampLight[0], true);
        BrakeBall();
    }
    
    private void BeetRightLamp()
    {
        isBeetRight = true;
        MyExtention.SetActive(lampLight[1], true);
        BrakeBall();
    }
    
    private void BrakeBall()
    {
        // With both lamps lit, the yellow ball breaks.
        if(!isBeetLeft || !isBeetRight) return;
        // Either lamp may be lit first; the second lamp's call sets the flag and hides the ball,
        // and any later call just repeats that.
        isBrakeBall = true;
        MyExtention.SetActive(yellowBall, false);
    }
    
    private void BlackOut()
    {
        // Enables the fade sprite as black and hidden, then fades its alpha toward 255 over one
        // second, so the screen darkens from clear to black.
        tk2dFade.SetActive(true);
        tk2dFade.Black();
        tk2dFade.InVisible();
        StartCoroutine(MyEffect.AlphaFade(tk2dFade, 1f, 255f, null));
    }
    
    private void GetKey(Transform _hit)
    {
        // Hides the tapped key, adds item 1 with sound and screen-up, and records the Key
        // collection entry.
        MyExtention.SetActive(_hit, false);

        itemManager.ItemGet(1, SoundSwitch.ON, ItemManager.ScreenUp.On);
        GetCollection(Collection.Key);

    }
    
    private void EntranceEvent()
    {
        string serif = LoadStageConversation(3, entraceEventCount);
        CharaName chara = LoadStageConversationChara(3, entraceEventCount);
        CharaFaceType face = LoadStageFace(3, entraceEventCount);

        serifManager.SetText(serif);
        serifManager.SetCharacter(chara);
        serifManager.SetCharaFace(chara, face);


        if(entraceEventCount == 0) //開始シーン
        {
            // Dialogue mode switches setModeForGimmic OFF and shows the advance button; the last
            // line restores both.
            setModeForGimmic = OnUpSerif.OFF;
            serifManager.EnableUpSerif(string.Empty, CharaName.O_gami);
            serifManager.EnabledAdbanceBtn();
        }
        else if(entraceEventCount == 2)
        {
            BlackOut();
        }
        else if(entraceEventCount == 5)
        {
            serifManager.HideRightChara();
        }
        else if(entraceEventCount == GetSerifLength(3))
        {
            setModeForGimmic = OnUpSerif.On;
            serifManager.DisabledAdbanceBtn();

            // Clears the stage when CheckCompleteCollection passes and otherwise takes the bad
            // end; the delegate is then cleared so no further step runs.
            if(CheckCompleteCollection()) StageClear();
            else                          GotoBadEnd();

            ConverSation = null;
        }

        entraceEventCount++;
    }

    private void GotoBadEnd()
    {
        // The BadEnd key is stored as the string true before the two-second fade of
        // uiManager.fadeAnime, whose callback loads the BadEnd scene.
        PlayerPrefs.SetString("BadEnd", "true");
        StartCoroutine(MyEffect.AlphaFade(uiManager.fadeAnime,2f,255f,
                                                           () => {Application.LoadLevel("BadEnd");})
                                                         );
    }
    
    protected override void FolmeedSerif()
    {
        // Folmeed's conversation is assigned only once Volg's has ended and Folmeed's has not;
        // otherwise whatever conversation is pending, if any, is advanced instead.
        if(isEndVolgEvent && !isEndFolEvent)    ConverSation = FolmeedEvent;
        if(ConverSation != null) ConverSation();
    }
    
    protected override void VolgSerif()
    {
        // Volg's conversation is assigned only while neither has ended, so it always comes before
        // Folmeed's.
        if(!isEndVolgEvent && !isEndFolEvent)   ConverSation = VolgEvent;
        if(ConverSation != null) ConverSation();
    }
    
    protected override void SolcieSerif()
    {
    }
    
    private void FolmeedEvent()
    {
        // Steps through conversation 2 the same way: count 0 hides the left character and enters
        // dialogue mode, and the line at GetSerifLength(2) leaves that mode and marks Folmeed
        // done.
        string serif = LoadStageConversation(2 , folEventCount);
        CharaName chara = LoadStageConversationChara(2 , folEventCount);
        CharaFaceType face = LoadStageFace(2 , folEventCount);

        serifManager.SetText(serif);
        serifManager.SetCharacter(chara);
        serifManager.SetCharaFace(chara, face);

        
        if(folEventCount == 0)
        {
            setModeForGimmic = OnUpSerif.OFF;
            serifManager.HideLeftChara();
            serifManager.EnableUpSerif(string.Empty, CharaName.O_gami);
            serifManager.EnabledAdbanceBtn();
        }
        else if(folEventCount == GetSerifLength(2))
        {
            setModeForGimmic = OnUpSerif.On;
            serifManager.DisabledAdbanceBtn();
            isEndFolEvent = true;
            ConverSation = null;        
        }
        
        folEventCount++;
    }
    
    private void VolgEvent()
    {
        // Steps through conversation 1; its first line also shows bgFolmeed, and its last sets
        // isEndVolgEvent, which unlocks FolmeedSerif.
        string serif = LoadStageConversation(1 , volgEventCount);
        CharaName chara = LoadStageConversationChara(1 , volgEventCount);
        CharaFaceType face = LoadStageFace(1 , volgEventCount);

        serifManager.SetText(serif);
        serifManager.SetCharacter(chara);
        serifManager.SetCharaFace(chara, face);
        
        if(volgEventCount == 0)
        {
            setModeForGimmic = OnUpSerif.OFF;
            serifManager.HideLeftChara();
            serifManager.EnableUpSerif(string.Empty, CharaName.O_gami);
            serifManager.EnabledAdbanceBtn();
            MyExtention.SetActive(bgFolmeed, true);
        }
        else if(volgEventCount == GetSerifLength(1))
        {
            setModeForGimmic = OnUpSerif.On;
            serifManager.DisabledAdbanceBtn();
            isEndVolgEvent = true;
            ConverSation = null;        
        }
        
        volgEventCount++;        
    }

    
    private void SolCieOneSerif()
    {
        // Shows only the first line of conversation 1 in the upper text box, then clears any
        // pending conversation.
        string serif    = LoadStageConversation(1, 0);
        CharaName chara = LoadStageConversationChara(1, 0);
        CharaFaceType face = LoadStageFace(1, 0);
        serifManager.EnableUpSerif( serif,chara);
        serifManager.SetCharaFace(chara, face);
        ConverSation = null;
    }
    
    protected override void SetStartSerif()//最初の台詞 一行目
    {
        // The opening script is conversation 0, keyed by startSerifCount; the line at
        // GetSerifLength(0) ends it and sets startEnd.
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
    
    protected override void St10LeftLampSerif()
    {
        serifManager.SetO_Gami();
        if(isBeetLeft)      serifManager.SetText(LoadStageSerif(1));
		else				base.St10LeftLampSerif();
    }
    
    protected override void St10RightLampSerif()
    {
        serifManager.SetO_Gami();
        if(isBeetRight)     serifManager.SetText(LoadStageSerif(1));
        else                base.St10RightLampSerif();
    }
    
    protected override void St10BallSerif()
    {
        serifManager.SetO_Gami();
        if(isBrakeBall)     serifManager.SetText(LoadStageSerif(5));
        else                base.St10BallSerif();
    }
}
