/*
 * Keeps the player's achievement state as a singleton: a point total, a level derived from it,
 * server-sent skill point counts and arena combat power, next to per-level tables of level data
 * and content limits and a table of skill infos grouped by skill group. The tables are filled
 * through the SetAchieveMent*Data and SetAchieveMentSkillInfo setters. SetAchieveMentPoint and
 * SetAchieveMentAddPoint then derive the level by scanning the level table, so level data must be
 * loaded before points arrive. A rise in level calls LevelUpEvent, which refreshes dialogs, shows
 * alarms and downloads a level-up effect. The getters derive exp within the current level, the
 * gauge fraction and content gates from the same tables.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityForms;

public class PlayerAchievement_Manager : NrTSingleton<PlayerAchievement_Manager>
{
	/// <summary>
	/// Set only by the point setters; while it is 0, GetPlayerAchieveLevel reads it as level 1 and
	/// stores 1.
	/// </summary>
	private byte				m_i8Level;						//레벨
	private long				m_UserAchieveMentPoint;			//업적 포인트
	private long				m_MaxAchieveMentPoint;			//업적 포인트 최대치
	private byte				m_PlyerSkillTotalPoint;			//보유하고 있는 스킬포인트 총량
	private byte				m_PlyerSkillUsablePoint;		//사용할 수 있는 스킬포인트
	private	long				m_i64FightDamage;				//투기장 전투력
	
	/// <summary>
	/// One entry per achievement level; level data and limit rows arrive through separate setters,
	/// so an entry may hold either one or both.
	/// </summary>
	private		Dictionary< byte, PlayerAchieveInfo >					mHash_AchieveMent;
	private		Dictionary< GAME.ePLAYERSKILL_GROUPTYPE, List<PlayerAchievement_SkillInfo> > mHash_PlayerSkill;

	/// <summary>
	/// Stays false until the first level rise after construction; that first rise only sets it, and
	/// every later rise sends the achieved-level log.
	/// </summary>
	private bool bFirstSet = false;

	
	private PlayerAchievement_Manager()
	{
		m_i8Level					= 0;
		m_UserAchieveMentPoint		= 0;
		m_MaxAchieveMentPoint		= 0;
		m_PlyerSkillTotalPoint		= 0;
		m_PlyerSkillUsablePoint		= 0;
		m_i64FightDamage			= 0;

		mHash_AchieveMent			= new Dictionary<byte, PlayerAchieveInfo>();
		mHash_PlayerSkill			= new Dictionary<GAME.ePLAYERSKILL_GROUPTYPE, List<PlayerAchievement_SkillInfo>>();
	}

	/// <summary>
	/// Returns an entry only when it has both level data and a limit list, so a level that has no
	/// limit rows gives null to every caller here, even those that read only mLevelData.
	/// </summary>
	public PlayerAchieveInfo	GetPlayerAchieveInfo( byte playerLevel )
	{
		if( mHash_AchieveMent == null )
			return null;

		if( mHash_AchieveMent.ContainsKey( playerLevel ) == false )
			return null;

		if( mHash_AchieveMent[playerLevel] == null )
			return null;

		if( mHash_AchieveMent[playerLevel].mLevelData == null )
			return null;

		if( mHash_AchieveMent[playerLevel].mLimitList == null )
			return null;

		return mHash_AchieveMent[playerLevel];
	}

	// 현재레벨
	public byte			GetPlayerAchieveLevel()
	{
		// This getter writes: a level of 0 is stored as 1, so reading the level can change
		// m_i8Level.
		if( 0 >= m_i8Level )
		{
			m_i8Level = 1;
		}
			
		return m_i8Level;
	}

	// 다음레벨
	public byte			GetPlayerAchieveNextLevel()
	{
		// At the maximum level the next level equals the current one.
		if( m_i8Level == GetMaxAchieveLevel() )
			return m_i8Level;

		return (byte)( m_i8Level + 1 );
	}

	// 업적포인트 EXP %
	public float		GetPlayerAchieveGauge()
	{
		// Example: exp 300 out of a needed 1000 gives 0.3. If the needed exp is 0 while exp is
		// positive, the float division gives infinity, which the clamp below turns into 1.
		float	Gaguepoint = 0;

		if( 0 < GetAchieveExp() )
			Gaguepoint = (float)GetAchieveExp()/ (float)GetNeedAchieveExp();

		if( 0 >= Gaguepoint )
			Gaguepoint = 0f;

		if( 1 <= Gaguepoint )
			Gaguepoint = 1f;
		
		return Gaguepoint;
	}

	// 최대레벨관련
	public int			GetMaxAchieveLevel()
	{
		return COMMON_CONSTANT_Manager.GetInstance().GetValue( GAME.eCOMMON_CONSTANT.Sub_PlayerAchieveMaxLevel );
	}

	// 현재레벨 획득 exp
	public long			GetAchieveExp()
	{
		byte	PlayerLevel = GetPlayerAchieveLevel();
		if( mHash_AchieveMent == null )
			return 0;

		// At the maximum level, exp is measured from the previous level's threshold, and
		// GetNeedAchieveExp uses the same base.
		if( PlayerLevel == GetMaxAchieveLevel() )
			PlayerLevel--;
		
		PlayerAchieveInfo	playerinfo = GetPlayerAchieveInfo( PlayerLevel );
		if( playerinfo == null )
			return 0;
		// Example: 1500 total points with a threshold of 1200 for the current level gives 300.
		return	m_UserAchieveMentPoint - playerinfo.mLevelData.mAchievemnt_Point;
	}

	// 다음레벨까지 필요한 exp
	public long			GetNeedAchieveExp()
	{
		byte	PlayerLevel = GetPlayerAchieveLevel();
		byte	NextLevel	= GetPlayerAchieveNextLevel();
		
		// At the maximum level this gives threshold(max) minus threshold(max - 1). Example: 9000
		// and 10000 with 10000 points give exp 1000 and a need of 1000, so the gauge shows full.
		if( PlayerLevel == GetMaxAchieveLevel() )
			PlayerLevel--;

		PlayerAchieveInfo	playerinfo = GetPlayerAchieveInfo( PlayerLevel ),
							NextplayerInfo = GetPlayerAchieveInfo( NextLevel );

		if( playerinfo == null || NextplayerInfo == null )
			return 0;
		
		return	NextplayerInfo.mLevelData.mAchievemnt_Point - playerinfo.mLevelData.mAchievemnt_Point;
	}

	// 현재 플레이어 보유 스킬포인트
	public int			GetPlayerSkillPoint()
	{
		if( mHash_AchieveMent == null )
			return 0;

		PlayerAchieveInfo playerinfo = GetPlayerAchieveInfo( GetPlayerAchieveLevel() );
		if( playerinfo == null )
			return 0;

		// Reads the current level's mAchievemnt_Point from the level table; the server-set skill
		// point counts are not used here.
		return playerinfo.mLevelData.mAchievemnt_Point;
	}

	// 현재 플레이어의 최대 보유 스킬포인트
	public long			GetMaxPlayerSkillPoint()
	{
		long MaxpointSum	= 0,
			 TotalAddPoint	= 0,
			 totalSum		= 0;
		// Walks entries in the dictionary's enumeration order, adding up point thresholds and
		// skill points. It stops at the first entry where the running point sum reaches the
		// player's points and returns the skill points summed so far, or 0 if the sum never gets
		// there. Example: thresholds 100 and 200 with 1 skill point each and 250 points give 100 <
		// 250, then 300 ≥ 250, so the result is 2.
		foreach( PlayerAchieveInfo info in mHash_AchieveMent.Values )
		{
			if( info == null )
				continue;
			if( info.mLevelData == null )
				continue;
			
			MaxpointSum += info.mLevelData.mAchievemnt_Point;
			TotalAddPoint += info.mLevelData.mPlayerSkill_Point;
			if( m_UserAchieveMentPoint > MaxpointSum )
				continue;
			
			totalSum = TotalAddPoint;
			break;
		}
		
		return totalSum;
	}
	// 현재 플레이어의 레벨업시 받는 스킬포인트
	public int			GetNextLevelRewardPoint()
	{
		if( mHash_AchieveMent == null )
			return 0;
		
		PlayerAchieveInfo playerinfo = GetPlayerAchieveInfo( GetPlayerAchieveLevel() );
		if( playerinfo == null )
			return 0;
		
		// The skill points listed for the current level in the level table.
		return playerinfo.mLevelData.mPlayerSkill_Point;
	}
	// 서버로부터 온 스킬포인트 셋팅
	public void			SetPlayerSkillPoint( byte TotalPoint, byte UsablePoint )
	{
		// Stored as sent, with no check that the usable count is at most the total.
		m_PlyerSkillTotalPoint = TotalPoint;
		m_PlyerSkillUsablePoint = UsablePoint;
			
		return;
	}
	// 사용하지 않은 스킬 포인트
	public int			GetNotUsedSkillPoint()
	{
		return m_PlyerSkillUsablePoint;
	}
	// 플레이어가 스킬 포인트를 사용했냐?
	public bool			GetUseSkillPoint()
	{
		// Example: total 5 and usable 3 give true; total 5 and usable 5, or total 0, give false.
		if( m_PlyerSkillTotalPoint == 0 )
			return false;
		if( m_PlyerSkillTotalPoint == m_PlyerSkillUsablePoint )
			return false;
		return true;
	}

	public bool			isCanContents( GAME.ePLAYERACHIEVEMENT_CONTENTTYPE contenttype )
	{
		// Any limit row for this content type whose level is above the player's level blocks it; a
		// content type with no rows at all is allowed.
		foreach( PlayerAchieveInfo info in mHash_AchieveMent.Values )
		{
			if( info.mLimitList == null )
				continue;
			foreach( PlayerAchievement_Limit limit in info.mLimitList )
			{
				if( limit.mLimitContent != contenttype )
					continue;
				if( limit.mAchievement_Level <= GetPlayerAchieveLevel() )
					continue;
				// 제한레벨이 되지 않았다.
				return false;
			}	
		}
		// 제한레벨이 되었다.
        return true;	
	}

	public byte			GetCanContentsLevel( GAME.ePLAYERACHIEVEMENT_CONTENTTYPE contenttype )
	{
		// Returns the level of the first matching limit row in enumeration order, without
		// comparing it to the player's level; 0 means no row exists.
		foreach( PlayerAchieveInfo info in mHash_AchieveMent.Values )
		{
			if( info.mLimitList == null )
				continue;
			foreach( PlayerAchievement_Limit limit in info.mLimitList )
			{
				if( limit.mLimitContent != contenttype )
					continue;

				// 제한레벨이 되지 않았다.
				return limit.mAchievement_Level;
			}	
		}
		// 제한레벨이 되었다.
        return 0;	
	}
	
	public List<PlayerAchievement_SkillInfo> GetPlayerSkillGroup( GAME.ePLAYERSKILL_GROUPTYPE skillGroup )
	{
		if( mHash_PlayerSkill == null )
			return null;
		
		if( mHash_PlayerSkill.ContainsKey( skillGroup ) == false )
			return null;
		
		if( mHash_PlayerSkill[skillGroup] == null )
			return null;
		
		// Returns the stored list itself, so a caller that changes it changes this manager's
		// table.
		return mHash_PlayerSkill[skillGroup];
	}

	public PlayerAchievement_SkillInfo	GetPlayerSkillGroupUnique( GAME.ePLAYERSKILL_GROUPTYPE skillGroup, int SkillUnique )
	{
		List<PlayerAchievement_SkillInfo>	mSkillList = GetPlayerSkillGroup( skillGroup );
		if( mSkillList == null )
			return null;
		foreach( PlayerAchievement_SkillInfo skillInfo in mSkillList )
		{
			if( skillInfo == null )
				continue;
			
			if( skillInfo.mPlayerSkillUnique != SkillUnique )
				continue;
			
			return skillInfo;
		}
		return null;
	}
	
	public int GetPlayerSkillGroupNum( GAME.ePLAYERSKILL_GROUPTYPE skillGroup )
	{
		int itemCount = 0;

		List<PlayerAchievement_SkillInfo> skillList = GetPlayerSkillGroup( skillGroup );
		if( skillList == null )
			return 0;

		// The count includes null entries, which the lookups skip.
		itemCount = mHash_PlayerSkill[skillGroup].Count;
		return itemCount;
	}
	

	public PlayerAchievement_SkillInfo	GetPlayerSkillGroupDataByIconIndex( GAME.ePLAYERSKILL_GROUPTYPE skillGroup, int iconIndex )
	{
		List<PlayerAchievement_SkillInfo>	mSkillList = GetPlayerSkillGroup( skillGroup );
		if( mSkillList == null )
			return null;
	
		foreach( PlayerAchievement_SkillInfo skillInfo in mSkillList )
		{
			if( skillInfo == null )
				continue;
			
			if( skillInfo.mIconIndex != iconIndex )
				continue;
			
			return skillInfo;
		}
		
		return null;
	}
	// 전체에서 찾기
	public PlayerAchievement_SkillInfo	GetPlayerSkillGroupDataByIconIndex(  int iconIndex )
	{
		// Searches the groups in enumeration order and returns the first icon match; reaching a
		// null group list returns null at once.
		foreach( List<PlayerAchievement_SkillInfo> mSkillList in mHash_PlayerSkill.Values )
		{
			if( mSkillList == null )
				return null;

			foreach( PlayerAchievement_SkillInfo skillInfo in mSkillList )
			{
				if( skillInfo == null )
					continue;
				
				if( skillInfo.mIconIndex != iconIndex )
					continue;
				
				return skillInfo;
			}
		}
		
		return null;

	}

	public virtual void	LevelUpEvent()
	{
		// TDGA 퀘스트 이벤트
		TDGAAccount.SetLevel( m_i8Level );
  
		MyCharInfoDlg	dlg = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.MYCHARINFO_DLG ) as MyCharInfoDlg;
		if( dlg == null )
			return;
		dlg.InitData();

		LobbyMain_DLG lmDLG = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.LOBBY_DLG ) as LobbyMain_DLG;
		if( lmDLG != null )
			lmDLG.Set_LimitInit();

		AlarmManager.GetInstance().ShowLevelUpAlarm1();
		AlarmManager.GetInstance().ShowLevelUpAlarm3();

		EffectShow();
	}
	
	public bool			IsCanPlayerSkill( GAME.ePLAYERSKILL_GROUPTYPE skillGroup, int SkillUnique )
	{
		PlayerAchievement_SkillInfo skillInfo = GetPlayerSkillGroupUnique( skillGroup, SkillUnique );
		if( skillInfo == null )
			return false;
		
		// Checks up to three prerequisites, so both required arrays need at least three entries.
		// Example: if skill 12 is needed at level 3 and the player has it at level 2, the result
		// is false.
		for( int i = 0 ; i < 3 ; ++i )
		{
			// 필요로하는 스킬이 없으면 패스
			if( skillInfo.mRequiredPlayerSkill[i] <= 0 )
				continue;
			
			if( skillInfo.mRequiredPlayerSkillLevel[i] <= NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillLevel( skillInfo.mRequiredPlayerSkill[i] ) )
				continue;
			
			// 필요로하는 스킬포인트보다 낮으면 습득 불가능.
			return false;
		}
		
		return true;
	}

	// 전투력 셋팅
	public void			SetFightDamage( long fightDamage )
	{
		m_i64FightDamage = fightDamage;
	}

	// 전투력 반환
	public long			GetFightDamage()
	{
		return m_i64FightDamage;
	}

	// Effect
	private void					EffectShow()
	{
		// The effect is loaded asynchronously; _funcUIEffectDownloaded runs when the bundle
		// arrives.
		string path ="Effect/Instant/fx_levelup_ui" + NrTSingleton<UIDataManager>.Instance.AddFilePath;

		TsBundle.WWWItem downItem = TsBundle.Holder.TryGetOrCreateBundle( path + TsBundle.Option.extAsset, NkBundleCallBack.UIBundleStackName );		
			
		downItem.SetItemType( TsBundle.ItemType.USER_GAMEOBJ );
		downItem.SetCallback( _funcUIEffectDownloaded , null );
		
		TsImmortal.bundleService.RequestDownloadCoroutine( downItem, TsBundle.DownGroup.SOLO, true );
	}
	
	private	void			_funcUIEffectDownloaded( TsBundle.IDownloadedItem downItemParser , object obj )
	{
		if( null == downItemParser.mainAsset )
		{
			TsLog.LogWarning( "wItem.mainAsset is null -> Path = {0}" , downItemParser.assetPath );
			return;
		}
		
		GameObject EffectOrg = downItemParser.mainAsset as GameObject;
		if( null == EffectOrg )
			return;
		
		// Instantiated at the screen centre, moved to the UI layer and destroyed after 5 seconds.
		GameObject myEffect = (GameObject)GameObject.Instantiate( EffectOrg, Vector3.zero, Quaternion.identity);
		if( null == myEffect )
			return;
		
		Vector2 PivotPos = new Vector2( Screen.width / 2 , Screen.height / 2 );
		
		Vector3 endPos = GetEffectUIPos( PivotPos );
		// Replaces the EFFECT_UI_DEPTH that GetEffectUIPos set.
		endPos.z = 300f;
		myEffect.transform.position = endPos;
		
		NkUtil.SetAllChildLayer( myEffect, GUICamera.UILayer );

		// 에디터에서 쉐이더를 변환해준다
		if( NrTSingleton<NrPlatform>.Instance.IsMobile == true && NrTSingleton<NrPlatform>.Instance.IsEditor == true )
		{
			NrTSingleton<NkClientLogic>.Instance.SetEditorShaderConvert( ref myEffect);
		}
		
		if( myEffect != null )
			GameObject.DestroyObject( myEffect, 5f );
	}
	
	public Vector3		GetEffectUIPos( Vector2 ScreenPos )
	{
		Vector3 EffectPos = GUICamera.ScreenToGUIPoint( ScreenPos );
		// The y axis is flipped between the GUI point and world space.
		EffectPos.y = -EffectPos.y;
		EffectPos.z = UIPanelManager.EFFECT_UI_DEPTH;
		
		return EffectPos;
	}

	public long	GetAchieveMentPoint()
	{
		return m_UserAchieveMentPoint;
	}

	public long	GetMaxAchieveMentPoint()
	{
		return m_MaxAchieveMentPoint;
	}
	
	public void	SetAchieveMentPoint( long	Point )
	{
		// Replaces the total, unlike SetAchieveMentAddPoint, which adds to it.
		m_UserAchieveMentPoint = Point;

		// Read after the points change but before the scan. Because a stored 0 becomes 1 here, the
		// first load onto level 1 does not count as a rise.
		byte BeforeLevel = GetPlayerAchieveLevel();
		// The last entry in enumeration order whose threshold is reached sets the level. Example:
		// thresholds 0, 100 and 300 for levels 1 to 3 with 250 points give level 2. If no entry
		// qualifies, the level keeps its old value.
		foreach( PlayerAchieveInfo info in mHash_AchieveMent.Values )
		{
			if( info == null )
				continue;

			if( info.mLevelData == null )
				continue;

			if( 	m_UserAchieveMentPoint >= info.mLevelData.mAchievemnt_Point )
				m_i8Level = info.mLevelData.mAchievement_Level;
		}

		// 레벨이 0레벨인상황을 체크해 보고 1레벨로 초기화 한다.
		if( BeforeLevel == m_i8Level &&
			m_i8Level == 1)
		{
			// Level 1 never reaches LevelUpEvent, so it is sent to TDGA here.
			TDGAAccount.SetLevel( m_i8Level );
		}
		
		// Only a rise fires events; a drop in level changes the value silently.
		if( GetPlayerAchieveLevel() > BeforeLevel )
		{
			LevelUpEvent();
			// 페이스북 레벨 업적 달성 로그
			if(bFirstSet == true)
			{
				Dictionary<string, object> dic = new Dictionary<string, object>();
				dic.Add(AppEventsConstants.EVENT_PARAM_LEVEL, GetPlayerAchieveLevel());
				NmFacebookManager.instance.LogEvent(AppEventsConstants.EVENT_NAME_ACHIEVED_LEVEL, dic);
			}
			else
				bFirstSet = true;
		}
		
		MyCharInfoDlg	dlg = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.MYCHARINFO_DLG ) as MyCharInfoDlg;
		if( dlg != null )
			dlg.SetAchieveMentData();
		
		// The maximum becomes the threshold of the last entry in enumeration order.
		foreach( PlayerAchieveInfo info in mHash_AchieveMent.Values )
		{
			if( info == null )
				continue;
			
			if( info.mLevelData == null )
				continue;
			
			m_MaxAchieveMentPoint = info.mLevelData.mAchievemnt_Point;
		}
	}

	public void	SetAchieveMentAddPoint( long AddPoint )
	{
		// Uses the same level scan as SetAchieveMentPoint but sends no TDGA level at 1, writes no
		// achieved-level log and does not update the maximum.
		m_UserAchieveMentPoint += AddPoint;
		
		byte BeforeLevel = GetPlayerAchieveLevel();
		foreach( PlayerAchieveInfo info in mHash_AchieveMent.Values )
		{
			if( info == null )
				continue;
			
			if( info.mLevelData == null )
				continue;
			
			if( 	m_UserAchieveMentPoint >= info.mLevelData.mAchievemnt_Point )
				m_i8Level = info.mLevelData.mAchievement_Level;
		}
		
		if( GetPlayerAchieveLevel() > BeforeLevel )
		{
			LevelUpEvent();
		}
		
		MyCharInfoDlg	dlg = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.MYCHARINFO_DLG ) as MyCharInfoDlg;
		if( dlg != null )
			dlg.SetAchieveMentData();
	}
	
	public void	SetAchieveMentLevelData( PlayerAchievement_Level	levelData )
	{
		if( levelData == null )
			return;
		
		if( mHash_AchieveMent == null )
			mHash_AchieveMent = new Dictionary<byte, PlayerAchieveInfo>();
		
		// One entry per level; a second level row for the same level replaces the first.
		if( mHash_AchieveMent.ContainsKey( levelData.mAchievement_Level ) == false )
			mHash_AchieveMent.Add( levelData.mAchievement_Level, new PlayerAchieveInfo() );
		
		if( mHash_AchieveMent[levelData.mAchievement_Level] == null )
			mHash_AchieveMent[levelData.mAchievement_Level] = new PlayerAchieveInfo();
		
		mHash_AchieveMent[levelData.mAchievement_Level].mLevel		= levelData.mAchievement_Level;
		mHash_AchieveMent[levelData.mAchievement_Level].mLevelData	= levelData;
	}
	
	public void	SetAchieveMentLimitData( PlayerAchievement_Limit	limitData )
	{
		if( limitData == null )
			return;
		
		if( mHash_AchieveMent == null )
			mHash_AchieveMent = new Dictionary<byte, PlayerAchieveInfo>();
		
		if( mHash_AchieveMent.ContainsKey( limitData.mAchievement_Level ) == false )
			mHash_AchieveMent.Add( limitData.mAchievement_Level, new PlayerAchieveInfo() );
		
		if( mHash_AchieveMent[limitData.mAchievement_Level] == null )
			mHash_AchieveMent[limitData.mAchievement_Level] = new PlayerAchieveInfo();
		
		mHash_AchieveMent[limitData.mAchievement_Level].mLevel = limitData.mAchievement_Level;
		
		if( mHash_AchieveMent[limitData.mAchievement_Level].mLimitList == null )
			mHash_AchieveMent[limitData.mAchievement_Level].mLimitList = new List<PlayerAchievement_Limit>();
			
		// A row already in the list, compared by Equals, is not added again.
		if( mHash_AchieveMent[limitData.mAchievement_Level].mLimitList.Contains( limitData ) )
			return;
	
		mHash_AchieveMent[limitData.mAchievement_Level].mLimitList.Add( limitData );
	}
	
	public void	SetAchieveMentSkillInfo( PlayerAchievement_SkillInfo	skillinfoData )
	{
		if( skillinfoData == null )
			return;
		
		if( mHash_PlayerSkill == null )
			mHash_PlayerSkill = new Dictionary<GAME.ePLAYERSKILL_GROUPTYPE, List<PlayerAchievement_SkillInfo>>();
		
		if( mHash_PlayerSkill.ContainsKey( skillinfoData.mPlayerSkillGroup ) == false )
			mHash_PlayerSkill.Add( skillinfoData.mPlayerSkillGroup, new List<PlayerAchievement_SkillInfo>() );
		
		if( mHash_PlayerSkill[skillinfoData.mPlayerSkillGroup] == null )
			mHash_PlayerSkill[skillinfoData.mPlayerSkillGroup] = new List<PlayerAchievement_SkillInfo>();
		
		// A skill info already in its group's list, compared by Equals, is not added again.
		if( mHash_PlayerSkill[skillinfoData.mPlayerSkillGroup].Contains( skillinfoData ) )
			return;
		
		mHash_PlayerSkill[skillinfoData.mPlayerSkillGroup].Add( skillinfoData );
	}
}
