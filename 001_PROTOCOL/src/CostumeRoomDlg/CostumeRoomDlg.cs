/*
 * A costume-room dialog variant that shows one fixed placeholder character and a costume list
 * seeded from a given costume kind, with most controls disabled, plus helpers that sort soldier
 * lists and buffer per-costume display on/off choices. InitializeComponent loads the layout, sets
 * the background, centring and close handler, then calls Init, which builds the setter objects.
 * InitDummyUI must run after Init, since it uses _variables and those setters. OnOffProcessor
 * keeps choices in a dictionary keyed by costume unique. Only SyncOnOffInfo compares them with
 * owned costume data and sends a request for each one that changed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using PROTOCOL;
using PROTOCOL.GAME;

public class CostumeRoom_Dlg_ChallengeQuest : CostumeRoom_Dlg
{
	public CostumeRoom_Dlg_ChallengeQuest()
	{}

	public override void InitializeComponent()
	{
		UnityForms.Form form = this;

		Scale = true;
		if(_TopMost)
			this.TopMost = true;

		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "SolGuide/DLG_CostumeRoom", G_ID.COSTUMEROOM_DLG_CHALLENGEQUEST, false, true);//	Resources를 프로젝트->로드 해준다.

		// 배경 블락 & 다이얼로그
		ShowBlackBG(0.5f);
		SetScreenCenter();
		SetDeleagteCloseButton(OnCloseBtn);
		Draggable = false;

		Init();
	}
	protected override void Init()
	{
		_myCharListSetter = new CostumeRoomDlg.MyCharListSetter(this);
		_costumeListSetter = new CostumeRoomDlg.CostumeListSetter_ChallengeQuest(this);
		_costumeViewerSetter = new CostumeRoomDlg.CostumeViewerSetter(this);
		_variables = new CostumeRoomDlg.ComponentVariables(this);
		_costumeMoneySetter = new CostumeRoomDlg.CostumeMoneySetter(this);
		_OnOffProcessor = new CostumeRoomDlg.OnOffProcessor(this);

		// Registers ItemMallClosed on ItemMallDlg's static CloseCallback, so each call to Init
		// adds one more subscription.
		ItemMallDlg.CloseCallback += ItemMallClosed;
	}
	protected override void MyCharListSetting(NkSoldierInfo initSelectedSolInfo)
	{
		//우리 에피소드 가는 방이 아님. 그냥 가짜 리스트 만들어 냅니다.!
		NkSoldierInfo dummyCharInfo = new NkSoldierInfo();
		// The placeholder soldier gets only a character kind and no other fields; it becomes both
		// the selected soldier and the single list entry.
		dummyCharInfo.SetCharKind(1053);

		List<NkSoldierInfo> solList = new List<NkSoldierInfo>();
		solList.Add(dummyCharInfo);
		_myCharListSetter._SelectedSolInfo = dummyCharInfo;
		_myCharListSetter._listItemSetter.SetMySolList(ref _variables._mySolKindListBox, ref solList);
	}
	public void InitDummyUI(int costumeKind)
	{
		// Controls are disabled before any list or viewer is filled; the viewer then starts from
		// the base costume of the given kind.
		SetDummyUI(); //UI를 제어하고 싶을 때 요렇게 호출해주시면 돼요,.
		_settingCostumeKind = costumeKind;
		MyCharListSetting(null);
		_costumeListSetter.InitCostumeListBox(_variables._costumeListBox, costumeKind);
		_costumeViewerSetter.InitCostumeView(GetBaseCostumeData(costumeKind));
	}
	/// <summary>
	/// Controls stay visible but are made non-interactive, checkboxes included, so the viewer
	/// cannot trigger actions or purchases.
	/// </summary>
	private void SetDummyUI() //UI를 숨기느라 굉장히 분주합니다,,,,,,
	{
		((UIButton)_variables._skillInfoBtn).controlIsEnabled = false; //이것도 저것도 검색해서 요렇게 막아놓으면 됩니다~~~!!!
		((UIButton)_variables._btnWalk).controlIsEnabled = false;
		((UIButton)_variables._btnStay).controlIsEnabled = false;
		((UIButton)_variables._btnAttack).controlIsEnabled = false;
		((UIButton)_variables._btnImmediatelyBuy).controlIsEnabled = false;

		_variables._uiHideCheckBox.controlIsEnabled = false;
		_variables._sameKindSolCheckBox.controlIsEnabled = false;
		((UIButton)_variables._btMyCharListLeftArrow).controlIsEnabled = false;
		((UIButton)_variables._btMyCharListRightArrow).controlIsEnabled = false;
		((UIButton)_variables._btnSoulGemLink).controlIsEnabled = false;
		((UIButton)_variables._btnSoulGemLink_2).controlIsEnabled = false;
		((UIButton)_variables._btnMythElixirLink).controlIsEnabled = false;
		((UIButton)_variables._btnMythElixirLink_2).controlIsEnabled = false;
		((UIButton)_variables._bthHelp).controlIsEnabled = false;
		((UIButton)_variables._btnCostumeHideHelp).controlIsEnabled = false;
		_variables._cbOnOffCheckBox.controlIsEnabled = false;
	}
}

namespace CostumeRoomDlg
{
	using MY_CHAR_LIST;
	//================================================================================================================	
	// 누구나가 가지고 있는 무난함을 가지고 보유 캐릭터 클래스를 정렬하는 놈
	namespace MY_CHAR_LIST
	{
		public class SortProcessor
		{
			public SortProcessor() { }

			public void SortMySolListByPower(ref List<NkSoldierInfo> costumeKindMySolList)
			{
				if (costumeKindMySolList == null || costumeKindMySolList.Count == 0)
					return;
				// List.Sort is not stable, so soldiers equal in both fight power and level keep no
				// guaranteed relative order.
				costumeKindMySolList.Sort(CompareSolPowerAscend);				//System.Comparison
			}

			//(전투력 > 레벨 순으로 내림차순 정렬)
			private int CompareSolPowerAscend(NkSoldierInfo a, NkSoldierInfo b)	//System.Comparison
			{
				//전투력
				if (a.GetTotalFightPower() < b.GetTotalFightPower())
					return 1;
				else if (a.GetTotalFightPower() == b.GetTotalFightPower())
				{
					// Ties on fight power fall back to level, higher first; for two soldiers at
					// 5000 power with levels 30 and 40, the level-40 one sorts first.
					if (a.GetLevel() < b.GetLevel())
						return 1;
					else if (a.GetLevel() > b.GetLevel())
						return -1;
					else
						return 0;
				}
				// Reached only when a has more fight power than b, so a sorts first, which gives
				// descending order.
				return -1;
			}
		}
	}



	//================================================================================================================	
	public class OnOffProcessor
	{
		/// <summary>
		/// Pending display choices, where a value above zero means shown; nothing reaches the
		/// server until SyncOnOffInfo runs.
		/// </summary>
		Dictionary<int, byte> _costumeOnOffInfo; //코스튬 유니크, 온오프 여부

		public OnOffProcessor(CostumeRoom_Dlg costumeRoom)
		{
			_costumeOnOffInfo = new Dictionary<int, byte>();
		}
		public void Init(int costumeKind)
		{
			// Pending choices are sent before the dictionary is cleared, so changes made before a
			// reset are not lost.
			SyncOnOffInfo();
			_costumeOnOffInfo.Clear();
		}
		public void SyncOnOffInfo()
		{
			if (_costumeOnOffInfo == null)
				return;

			foreach (var info in _costumeOnOffInfo)
			{
				// A request is built only for a costume that is bought, has table data, is not a
				// normal costume and has owned info.
				if (!(NrTSingleton<NrCharCostumeTableManager>.Instance.IsBuyCostume(info.Key)))
					continue;

				CharCostumeInfo_Data costumeInfo = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumeData(info.Key);
				if (costumeInfo == null || costumeInfo.IsNormalCostume())//기본 코스튬은 온오프 불가
					continue;

				PROTOCOL.COSTUME_INFO ownCostume = NrTSingleton<NrCharCostumeTableManager>.Instance.GetOwnCostumeInfo(info.Key);
				// Unchanged choices send no packet; otherwise the local owned info is updated
				// before the request goes out.
				if (ownCostume == null || ownCostume.bCostumeOn == info.Value) //값이 같아면 패킷x
					continue;
				ownCostume.bCostumeOn = info.Value;

				GS_COSTUME_ONOFF_REQ req = new GS_COSTUME_ONOFF_REQ();
				req.i32CostumeUnique = info.Key;
				req.bCostumeOn = info.Value;
				SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_COSTUME_ONOFF_REQ, req);
			}
		}
		/// <summary>
		/// 코스튬 표시여부 추가 및 갱신
		/// </summary>
		/// <param name="costumeUnique"></param>
		/// <param name="on"></param>
		public void SaveCostumeOnOff(int costumeUnique, byte on)
		{
			if (_costumeOnOffInfo == null)
				return;
			// A repeated save overwrites the entry, so the last choice wins.
			if (_costumeOnOffInfo.ContainsKey(costumeUnique))
				_costumeOnOffInfo[costumeUnique] = on;
			else
				_costumeOnOffInfo.Add(costumeUnique, on);
		}

		/// <summary>
		/// 코스튬표시 on 확인
		/// </summary>
		/// <param name="costumeUnique"></param>
		/// <returns></returns>
		public bool IsCostumeOn(int costumeUnique)
		{
			if (_costumeOnOffInfo == null)
				return true;
			// Lookup order is pending choice, then owned info, then on by default; a costume with
			// neither reports true.
			if (_costumeOnOffInfo.ContainsKey(costumeUnique))
				return 0 < _costumeOnOffInfo[costumeUnique] ? true : false;
			PROTOCOL.COSTUME_INFO costumeInfo = NrTSingleton<NrCharCostumeTableManager>.Instance.GetOwnCostumeInfo(costumeUnique);
			if(costumeInfo != null)
				return 0 < costumeInfo.bCostumeOn ? true : false;

			return true;
		}
	}
}
