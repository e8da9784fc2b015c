/*
 * Shows one card's detail popup. The left panel holds a single-layer or multi-layer card view, and
 * the right panel holds stats, stars, evolve markers and combo icons. SetContent fills both
 * panels, then either runs a zoom-in from the last touched object or skips it. When the zoom ends,
 * the combo icons fly in one after another, and a delayed FTE check decides when a tap may close
 * the popup. The static IsInAnimation flag and the instance flags comboFlyEnd and cancelAble gate
 * card clicks, combo card clicks and the back notification while tweens run.
 */
using System;
using System.Collections.Generic;
using PrivetorUtilities;
using UnityEngine;
using System.Collections;
using OTA;

public class CardBrowser : MonoBehaviour
{
	public delegate void CardClickEvent(DeckItemVO card);
	
	public UITexture bgBlack;
	public GameObject animNode;
	/// <summary>
	/// Created in Awake and left disabled; BeginCorutineAnim sets its start point and plays it, and
	/// its finish callback is OnAnimationEnd.
	/// </summary>
	private TweenPosition animPositionTween;
	private TweenScale animScaleTween;
	
	private CardMultiLayer card_ml;
	public CardMultiLayer cardPrefab_ml;
	private CardSimple card;
	public CardSimple cardPrefab;
	public GameObject go_leftPanel;

	public UILabel lb_name;
	public UILabel lb_rare;
	public UILabel lb_lv;
	public UILabel lb_maxLv;
	public UILabel lb_character;
	public UILabel lb_hp;
	public UILabel lb_atk;
	public UILabel lb_cost;
	public UILabel lb_skill_desc;
	public UILabel lb_skill_name;

	public GameObject[] stars;
	public GameObject[] evolveLevel;
	public OTA_UITexture[] comboList;
	
	public EXT_UITexture bgPanel;
	public EXT_UITexture comboBar;
	public EXT_UITexture splitBar;
	public EXT_UITexture comboBG;
	
	/// <summary>
	/// Set by BeforeCloseSelf and cleared by CloseSelf; nothing else in this class reads it.
	/// </summary>
	private bool bClosing = false;
    /// <summary>
    /// Static, so it is shared by every instance. It is true from BeginAnimation until
    /// OnAnimationEnd or OnDisable, it blocks card and combo card clicks, and BeginCorutineAnim
    /// polls it to know when the zoom is done.
    /// </summary>
    public static bool IsInAnimation = false;
	public event CardClickEvent cardClickHandler;
    public event EventHandler<SimpleEventArgs> comboCardClickHandler;
	public Action<string, object> eventHandler;
	
	public GameObject comboDetail;
	public UILabel comboName;
	public UILabel comboDesc;
	public EXT_UITexture comboIcon;
	public Card[] comboCards;
	
	/// <summary>
	/// Number of combos for the shown card, set in UpdateRightPanel. It decides how many flying
	/// icons stay visible and whether Card_Stats_FTE raises its event.
	/// </summary>
	private int comboCount = 0;
	public DeckItemVO data;
	public static bool bCouldNotBeShown = false;
	private int CardBaseID = 0;
	
	private bool CardSkillComboIconsSetted = false;

	/// <summary>
	/// Z of the popup's BoxCollider center outside the zoom: -200 when the FTE server is enabled, 0
	/// otherwise. During the zoom the center is forced to -200.
	/// </summary>
	private float DesiredBoxColliderZ;
	
	public Transform combotopleft;
	public Transform combobottomright;
	
	public Transform detailtopleft;
	public Transform detailbottomright;
	
	public Transform skilltopleft;
	public Transform skillbottomright;
	
	public Transform combodetailtopleft;
	public Transform combodetailbottomright;
	
	/// <summary>
	/// When true, OnClick sends card_browser_back. SetContent resets it to false, and
	/// ShowComboDetail, Card_Stats_FTE or a finished combo fly with no combos set it back to true.
	/// </summary>
	public bool cancelAble = false;
	
	private List<TweenPosition> comboTweenList = new List<TweenPosition>();
	
	/// <summary>
	/// False while the combo icons are still flying in; OnCardClick ignores taps until it is true.
	/// </summary>
	private bool comboFlyEnd = false;
	
	private Vector3 lastHitPositon = Vector3.zero;
	
	void Awake()
	{
		Shader s1 = Shader.Find("Unlit/Transparent Colored");
		bgBlack.material = new Material(s1);
		bgBlack.color = new Color(0, 0, 0, 0.85882354f);
		
		
		// Both tweens target the node's current position and scale, so the captured components
		// stay in place. They are disabled so nothing plays until BeginCorutineAnim sets a start
		// value.
		animPositionTween = TweenPosition.Begin(animNode, 0.2f, animNode.transform.localPosition);
		animScaleTween = TweenScale.Begin(animNode, 0.2f, animNode.transform.localScale);
		animPositionTween.enabled = false;
		animScaleTween.enabled = false;
		
		
		card = Instantiate(cardPrefab) as CardSimple;
		card.transform.parent = go_leftPanel.transform;
		card.transform.localPosition = new Vector3(0, 0, -1);
		card.transform.localScale = Vector3.one;
		
		card.GetComponentInChildren<UIClicker>().singleClickHandler += OnCardClick;
		
		card_ml = Instantiate(cardPrefab_ml) as CardMultiLayer;
		card_ml.transform.parent = go_leftPanel.transform;
		card_ml.transform.localPosition = new Vector3(0, 0, -1);
		card_ml.transform.localScale = Vector3.one;
		
		card_ml.GetComponentInChildren<UIClicker>().singleClickHandler += OnCardClick;

		// Each icon's parent gets its own tween that slides it in from 1000 units to the right
		// over 0.3 s. comboTweenList keeps the same index order as comboList.
		foreach(OTA_UITexture comboIcon in comboList)
		{
			GameObject comboObj = comboIcon.gameObject.transform.parent.gameObject;
			Vector3 originLocalPos = comboObj.transform.localPosition;
			TweenPosition tw = comboObj.AddComponent<TweenPosition>();
			tw.enabled = false;
			tw.from = originLocalPos + new Vector3(1000, 0, 0);
			tw.to = originLocalPos;
			tw.duration = 0.3f;
			comboTweenList.Add(tw);
		}
	}
	
	void OnEnable()
	{
        bgPanel.setTexturePath("UI/cardProfile_bg", false);
        comboBar.setTexturePath("UI/combo_bar", false);
        splitBar.setTexturePath("UI/cardProfile_split", false);
        comboBG.setTexturePath("UI/combo_bg", false);
		if( data != null )
		{
			// Started by name so that ShowComboDetail can cancel it with
			// StopCoroutine("Card_Stats_FTE").
			StartCoroutine("Card_Stats_FTE");
		}
	}
	
	void OnDisable()
	{
        // Clears the shared flag so a popup disabled mid-zoom does not leave clicks blocked.
        IsInAnimation = false;
		TextureHelper.UnloadTexture(bgPanel);
		TextureHelper.UnloadTexture(comboBar);
		TextureHelper.UnloadTexture(splitBar);
		TextureHelper.UnloadTexture(comboBG);
		StopAllCoroutines();
		// Disabling the popup while FTE stage "6" is current breaks that stage through the proxy.
		if( FTEProxy.curStageID == "6")
		{
			FTEProxy proxy = ApplicationFacade.Instance.RetrieveProxy("FTEProxy") as FTEProxy;
			proxy.BreakCurrentStage();
		}
	}
	
	private void UpdateRightPanel(DeckItemVO vo)
	{
		// False while labels and combo icons are rebuilt and true afterwards; it is only written
		// here.
		CardSkillComboIconsSetted = false;
		
		Utils.SetLabel(lb_name, DataStr.getString("card.name." + vo.id));
		Utils.SetLabel(lb_lv, DataStr.getString("common.card.lv", vo.level));
		Utils.SetLabel(lb_maxLv, DataStr.getString("common.card.maxlv", vo.maxLevel));
		Utils.SetLabel(lb_rare, DataStr.getString("card.rare." + vo.star));
		
		Utils.SetLabel(lb_skill_desc, DataStr.getString("skill.desc." + vo.skillId));
		Utils.SetLabel(lb_skill_name, DataStr.getString("skill.name." + vo.skillId));
		
		Utils.SetLabel(lb_hp, vo.HP);
		Utils.SetLabel(lb_atk, vo.ATK);
		Utils.SetLabel(lb_cost, vo.cost);
		
		// Needs at least 10 star objects and 4 evolve objects. For example, vo.star 3 shows stars
		// 0 to 2 and hides the rest.
		for(int i = 0; i < 10; i++)
		{
			stars[i].SetActive(i < vo.star);
		}
		for(int i = 0; i < 4; i++)
		{
			evolveLevel[i].SetActive(i < vo.evolveLevel);
		}
		
		// Every icon is hidden first, then one is shown per combo, so comboList must have at least
		// as many entries as combos returned.
		foreach(OTA_UITexture c in comboList)
		{
			c.gameObject.transform.parent.gameObject.SetActive(false);
		}
		CardBaseID = vo.baseId;
		List<ComboItemVO> comboItemVOList = DeckProxy.GetComboListByCardID(vo.baseId);
		comboCount = 0;
		if(comboItemVOList != null)
		{
			int i = 0; 
			foreach(ComboItemVO comboItemVO in comboItemVOList)
			{
				HDebug.Log("comboItemVO is " + comboItemVO.skill +"  index: " + i + "  comboList size: " + comboList.Length +"\n");
				comboList[i].SetComboIcon( comboItemVO.skill.ToString() );
				comboList[i].gameObject.transform.parent.gameObject.SetActive(true);
				// The icon carries its ComboItemVO as its listener parameter, and ShowComboDetail
				// reads it back from the clicked object.
				UIEventListener.Get(comboList[i].gameObject).parameter = comboItemVO;
				UIEventListener.Get(comboList[i].gameObject).onClick = ShowComboDetail;
				i++;
			}
			
			comboCount = comboItemVOList.Count;
		}
		CardSkillComboIconsSetted = true;
	}
	
	public void SetContent(DeckItemVO vo, bool bAnim = true)
	{

		
		data = vo;
		if(vo != null)
		{
			// resType 0 shows the CardSimple view and 1 shows the CardMultiLayer view. Any other
			// value hides both and still falls into the card_ml branch.
			card.gameObject.SetActive(vo.resType == 0);
			card_ml.gameObject.SetActive(vo.resType == 1);
			if(vo.resType == 0)
			{
				card.SetContent(vo);  
			}
			else
			{
				card_ml.SetContent(vo);
			}
			UpdateRightPanel(vo);
			PlayCardSound(vo);
		}

        
		
		// Runs on every call, even when vo is null, so the combo detail closes and both card
		// colliders are re-enabled.
		CloseComboDetail();

        //Set protection collider Z pos, in FTE and non FTE, the collider intercept all touch events except animation ones
		if (DServerConnection.enableFTEServer)
		{
			DesiredBoxColliderZ = -200f;
		}
		else
		{
			DesiredBoxColliderZ = 0f;
		}

		cancelAble = false;
		if(bAnim)
		{
			comboFlyEnd = false;
			// Starts from UICamera.lastHit, so the card grows out of the object that was last
			// touched.
			BeginAnimation(UICamera.lastHit.transform);
		}
		else
		{
			comboFlyEnd = true;
			StartCoroutine("Card_Stats_FTE");
		}
	}
	
	//granular control over TouchCollider
	private void SetProtectionColliderForAnimation(bool bTop)
	{
		//Remove all touches so NGUI cannot find colliders for the currently handled touches
        for (int i = 0; i < UnityEngine.Input.touchCount; ++i)
        {
            UICamera.RemoveTouch(i);
        }
		
		// true pushes the collider center forward to -200 to catch all taps during the zoom, and
		// false restores DesiredBoxColliderZ.
		float nextZ = bTop ? -200 : DesiredBoxColliderZ;
		BoxCollider perimeterCol = gameObject.GetComponent<BoxCollider>();
		
		if(perimeterCol != null)
		{
			Vector3 tempCenter = perimeterCol.center;
			tempCenter.z = nextZ; 
            perimeterCol.center = tempCenter;
		}
	}
	
	public void BeginAnimation(Transform trans)
	{
        IsInAnimation = true;
		
		// A world position; after one frame BeginCorutineAnim converts it into the local space of
		// animNode's parent.
		lastHitPositon = trans.position;
        
		SetProtectionColliderForAnimation(true);
		StartCoroutine(BeginCorutineAnim());
	}
	
	public void OnAnimationEnd()
	{
        IsInAnimation = false;
		SetProtectionColliderForAnimation(false);
		
		if(eventHandler!=null)
		{
			eventHandler("animEnd", null);
		}
		
		// After the zoom the node sits at z -10.
		Vector3 aniLocalPos = animNode.transform.localPosition;
		aniLocalPos.z = -10;
		animNode.transform.localPosition = aniLocalPos;

		StartCoroutine("Card_Stats_FTE");
	}
	
	public void BeforeCloseSelf()
	{
		bClosing = true;
	}
	
	public void CloseSelf()
	{
		if ( bClosing )
		{
			bClosing = false;
		}
	}
	
	public void OnCardClick(System.Object obj, System.EventArgs arg)
	{
		if (FTEMediator.bIsInFTEScreen)
		{
			if( FTEProxy.curStageID == "6" && !FTEProxy.IsStageComplete(6)){
				return;
			}
		}
		// A tap is forwarded only with data set, no zoom running and the combo fly finished.
		// cardClickHandler is called without a null check.
		if(data != null && !IsInAnimation && comboFlyEnd)
		{
			cardClickHandler(data);
		}
	}
	
	public void OnComboCardClick(int cardId)
	{
		HDebug.Log("OnComboCardClick, cardId is" + cardId + "\n");
        if(comboCardClickHandler != null && !IsInAnimation)
		{
			comboCardClickHandler(this, new SimpleEventArgs(cardId));
		}
	}
	
	public void ShowComboDetail(GameObject obj)
	{
		// Stops the pending check so it cannot raise card_stats_fte after the detail has opened.
		StopCoroutine("Card_Stats_FTE");
		cancelAble = true;
		
		if( FTEMediator.bIsInFTEScreen )
		{
			// While FTE stage 6 is unfinished, only the first combo icon opens its detail.
			if( FTEProxy.curStageID == "6" && !FTEProxy.IsStageComplete(6) && obj != comboList[0].gameObject )
			{
				return;
			}
		}
		
		ApplicationFacade.Instance.SendNotification("fte_command_msg", "fte_command_card_stats_combo");
		
		ComboItemVO comboItemVO = UIEventListener.Get(obj).parameter as ComboItemVO;
		comboDetail.SetActive(true);
		comboName.text = DataStr.getString("skill.name." + comboItemVO.skill);
		comboDesc.text = DataStr.getString("skill.effect." + comboItemVO.skill);
		// Fills up to 4 combo card slots, so comboCards needs 4 entries. Each visible slot carries
		// its DeckItemVO for ClickComboCard.
		for(int i = 0; i < 4; i++)
		{
			comboCards[i].gameObject.SetActive(i < comboItemVO.deckItems.Count);
			if(i < comboItemVO.deckItems.Count)
			{
				comboCards[i].setSmallCardId(comboItemVO.deckItems[i].id, true);
				UIEventListener e = UIEventListener.Get(comboCards[i].gameObject);
				e.parameter = comboItemVO.deckItems[i];
				e.onClick = ClickComboCard;
			}
		}
		// Stops taps from reaching the card while the detail is open; CloseComboDetail turns them
		// back on.
		card.gameObject.collider.enabled = false;
		card_ml.gameObject.collider.enabled = false;
		comboIcon.setTexturePath(TextureManager.Instance.GetComboPath(comboItemVO.skill.ToString()), true);
		SoundHelper.PlaySFX("SFX/Card/SkillClick", 1);
	}
	
	public void CloseComboDetail()
	{
		comboDetail.SetActive(false);
		card.gameObject.collider.enabled = true;
		card_ml.gameObject.collider.enabled = true;
	}
	
	public void OnClick()
	{
		if(cancelAble)
		{
			ApplicationFacade.Instance.SendNotification("card_browser_back");
		}
	}
	
	public void ClickComboCard(GameObject obj)
	{
		DeckItemVO deckItemVO = obj.GetComponent<UIEventListener>().parameter as DeckItemVO;
		if( eventHandler !=null )
		{
			eventHandler("comboCard", deckItemVO);
		}
	}
	
	IEnumerator BeginCorutineAnim()
	{
		foreach(TweenPosition tw in comboTweenList)
		{
			// Rewinds and hides every combo icon so the icons only appear after the zoom ends.
			tw.ResetToBegin();
			tw.gameObject.SetActive(false);
		}
		
		// Scale grows from 0.01 to the scale captured in Awake.
		animScaleTween.from = new Vector3(0.01f, 0.01f, 0.01f);
		animScaleTween.ResetToBegin();
		
		// Waits one frame, then ScreenAdapter.ReAdjust runs before the start point is computed
		// from lastHitPositon.
		yield return null;
		
		gameObject.GetComponent<ScreenAdapter>().ReAdjust();
		
		Vector3 posFrom = animNode.transform.parent.worldToLocalMatrix.MultiplyPoint(lastHitPositon);
		animPositionTween.from = posFrom;
		animPositionTween.ResetToBegin();
		// OnAnimationEnd clears IsInAnimation, and that ends the wait loop below.
		animPositionTween.eventReceiver = this.gameObject;
		animPositionTween.callWhenFinished = "OnAnimationEnd";
		
		animPositionTween.Play(true);
		animScaleTween.Play(true);
		
		while( IsInAnimation )
		{
			yield return null;
		}
		
		// Plays every tween 0.2 s apart and hides icons at or beyond comboCount. For example,
		// comboCount 2 with 4 entries shows two icons, and the loop still takes 0.8 s.
		for(int i = 0; i < comboTweenList.Count; i++)
		{
			comboTweenList[i].gameObject.SetActive(i < comboCount);
			comboTweenList[i].Play(true);
			yield return new WaitForSeconds(0.2f);
		}
		// With no combos a tap may close at once. Otherwise cancelAble waits for Card_Stats_FTE or
		// a combo detail.
		if( comboCount == 0 ) 
		{
			cancelAble = true;
		}
		comboFlyEnd = true;
	}
	
	public void PlayCardSound(DeckItemVO vo)
	{
		// Two specific card ids have their own sounds, and multi-layer cards of clan 2 share one.
		// Every other card plays no sound.
		if( vo.id == 91005 )
		{
			SoundHelper.PlaySFX("SFX/Card/Turkey", 1);
		}
		else if( vo.id == 91006 )
		{
			SoundHelper.PlaySFX("SFX/Card/Reindeer", 1);
		}
		else if( vo.clan == 2 && vo.resType == 1 )
		{
			SoundHelper.PlaySFX("SFX/Card/Druid", 1);
		}
	}
	
	/// <summary>
	/// Returns the screen rectangle (x, y of the top-left corner, width, height) for a named
	/// region, and any unknown mask falls back to the detail region. Screen y grows upward, so the
	/// height is top minus bottom. For example, corners (100,500) and (300,200) give
	/// (100,500,200,300).
	/// </summary>
	public Vector4 FTEDetailRegion(String holemask)
	{
		Transform ttop = detailtopleft;
		Transform tbot = detailbottomright;
		if( holemask == "fte_hole_stars" )
		{
			ttop = detailtopleft;
			tbot = detailbottomright;
		}
		else if( holemask == "fte_hole_combo" )
		{
			ttop = combotopleft;
			tbot = combobottomright;
		}
		else if( holemask == "fte_hole_skill" )
		{
			ttop = skilltopleft;
			tbot = skillbottomright;
		}
		else if( holemask == "fte_hole_combo_detail" )
		{
			ttop = combodetailtopleft;
			tbot = combodetailbottomright;
		}
		Vector3 topLeft = MainContainer._instance.mCamera.WorldToScreenPoint(ttop.position);
		Vector3 bottomRight = MainContainer._instance.mCamera.WorldToScreenPoint(tbot.position);
		int x = (int)topLeft.x;
		int y = (int)topLeft.y;
		int w = (int)(bottomRight.x - topLeft.x);
		int h = (int)(topLeft.y - bottomRight.y);
		return new Vector4(x, y, w, h);
	}
	
	
	/// <summary>
	/// Only "fte_skill_combo1" resolves, to the first combo icon's parent; any other string returns
	/// null.
	/// </summary>
	public GameObject pingFTEObjext(String pingStr)
	{
		if( pingStr == "fte_skill_combo1" )
		{
			return comboList[0].transform.parent.gameObject;
		}
		return null;
	}
	
	IEnumerator Card_Stats_FTE()
	{
		yield return new WaitForSeconds(0.3f);
		// After 0.3 s, the event fires only if stage 0 is complete, stage 6 is not, the card has
		// combos and a handler is set. cancelAble is then set through SetTimeout(400); in every
		// other case it is set at once.
		if ( FTEProxy.IsStageComplete(0) && !FTEProxy.IsStageComplete(6) && comboCount!=0 && eventHandler != null)
		{
			eventHandler("card_stats_fte", null);
			FPSDisplay.SetTimeout(400, delegate {
				cancelAble = true;
			});
		}
		else
		{
			cancelAble = true;
		}
	}


	/// <summary>
	/// With data cleared, OnEnable skips the FTE check and OnCardClick ignores taps.
	/// </summary>
	public void ResetData()
	{
		data = null;
	}
}
