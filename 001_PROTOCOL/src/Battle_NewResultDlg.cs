/*
 * Runs the full-screen battle result dialog: it loads its layout, creates a hidden content child
 * form, and forwards soldier, item and result data to that child. LinkData picks a path by the
 * sign of its argument: positive shows the child's S-reward view and pauses auto-close, negative
 * shows the win or lose banner at once, and zero plays a result effect first. Update waits for the
 * effect's deadline, then shows the child and banner, and later closes the dialog 20 seconds after
 * m_OpenTime. Every SetClearMiddleStage call is guarded by m_bClearMiddleStage, so it runs at most
 * once per dialog.
 */
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

public class Battle_NewResultDlg : Form
{
	DrawTexture m_dtTotalBG;
	DrawTexture m_dtWinLose;
	DrawTexture m_dtTopBG;

	float m_OpenTime = 0f;
	float m_ScreenWidth;
	float m_ScreenHeight;
	/// <summary>
	/// While false, Update skips the 20-second auto-close; LinkData clears it for the S-reward view
	/// and sets it again on a negative call.
	/// </summary>
	bool m_CloseDlg = true;
	Battle_NewResultDlg_Content	m_NewChildDlg;

	/// <summary>
	/// Realtime deadline for the result effect; any nonzero value keeps Update in the effect branch
	/// instead of the auto-close check.
	/// </summary>
	float m_fResultFxTime = 0.0f;
	GameObject m_goResultFX = null;
	bool m_bClearMiddleStage;

	public bool UpdateCheck
	{
		get
		{
			return m_bUpdate;
		}
		set
		{
			m_bUpdate = value;
		}
	}

	bool m_bUpdate;

	eBATTLE_ROOMTYPE m_eRoomType;

	public float ResultFxTime
	{
		get 
		{
			return m_fResultFxTime;
		}
		set
		{
			m_fResultFxTime = value;
		}
	}

	public override void InitializeComponent()
	{
		Main_UI_SystemMessage.CloseUI();

		Form form = this;
		form.TopMost = true;
		form.Scale = false;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Battle/RESULT/DLG_Battle_Result", G_ID.BATTLE_RESULT, false);

        ShowSceneType = FormsManager.FORM_TYPE_MAIN;
        ChangeSceneDestory = false;
        Draggable = false;
        Show();

		DonotDepthChange(UIPanelManager.DIRECT_UI_DEPTH - 4f);

		m_NewChildDlg = SetChildForm( G_ID.BATTLE_RESULTSCONTENTS_DLG, Form.ChildLocation.BOTTOM ) as Battle_NewResultDlg_Content;
		m_NewChildDlg.Hide();	

		m_eRoomType = Battle.BATTLE.BattleRoomtype;
	}

	public override void OnClose()
	{
		NrTSingleton<ChallengeManager>.Instance.ShowNotice();

		base.OnClose();
	}
	
	public override void SetComponent()
	{
		_SetComponetBasic();
		// Also stores the current screen size, which Update compares against to detect later
		// resizes.
		ResizeDlg();

		SetShowLayer(5,false);
	}

	public override void InitData()
	{
		base.InitData();
	}

	public override void Update()
	{
		base.Update();

		// A change in GUI camera size relayouts both this dialog and the child.
		if(m_ScreenWidth != GUICamera.width ||
			m_ScreenHeight != GUICamera.height)
		{
			ResizeDlg();
			m_NewChildDlg.ResizeDlg();
		}

		if(m_fResultFxTime != 0.0f)
		{
			if(Time.realtimeSinceStartup > m_fResultFxTime)
			{
				m_NewChildDlg.Show();
				m_dtWinLose.Visible = true;

                MonoBehaviour.Destroy(m_goResultFX);


                // The deadline is cleared and the close timer started only while UpdateCheck is
                // true; otherwise this branch runs again on the next frame.
                if (m_bUpdate)
                {
                    m_fResultFxTime = 0;
					if (!m_bClearMiddleStage)
					{
						NrTSingleton<NkClientLogic>.Instance.SetClearMiddleStage();
						m_bClearMiddleStage = true;
					}
                    m_OpenTime = Time.realtimeSinceStartup;
                }
            }
        }
        else
        {
			// Auto-close waits for prework to finish and never happens in Babel tower battles.
			if(!StageHelper.CommonTasks.IsEndOfPrework)
				return;

			if( m_eRoomType == eBATTLE_ROOMTYPE.BABELTOWER )
				return;

			// For example, with m_OpenTime at 100 the dialog closes once realtime reaches 120,
			// also closing the result message form.
			if( Time.realtimeSinceStartup >= m_OpenTime + 20.0f && m_CloseDlg == true )
			{
				NrTSingleton<FormsManager>.Instance.CloseForm( G_ID.BATTLE_RESULT_MSG );
				Close();
			}
		}
	}

	public void _SetComponetBasic()
	{
		m_dtTotalBG = GetControl( "DrawTexture_TotalBG" ) as DrawTexture;
		m_dtTopBG = GetControl( "DrawTexture_DrawTexture3" ) as DrawTexture;
		m_dtWinLose = GetControl("DrawTexture_DrawTexture1_C") as DrawTexture;
		m_dtWinLose.Visible = false;

		string szName = string.Format( "{0}Texture/Loading/0{1}", NrTSingleton<UIDataManager>.Instance.FilePath, NrTSingleton<UIDataManager>.Instance.AddFilePath );
		Texture2D texLoad = CResources.Load(szName) as Texture2D;
		m_dtTotalBG.SetTexture( texLoad );
	}

	/// <summary>
	/// Bundle-load callback that swaps in the background texture when the bundle's main asset is a
	/// Texture2D; canceled loads are ignored.
	/// </summary>
	public void SetBG(TsBundle.WWWItem _item, object _param)
	{
		if(this==null)
			return;

		if(_item.isCanceled)
			return;

		if(_item.GetSafeBundle()!=null && null!=_item.GetSafeBundle().mainAsset)
		{
			Texture2D tex = _item.GetSafeBundle().mainAsset as Texture2D;
			if(null!=tex)
				m_dtTotalBG.SetTexture( tex );
		}
	}
	
	public void ResizeDlg()
	{
		SetLocation(0, 0);
		m_ScreenWidth = GUICamera.width;
		m_ScreenHeight = GUICamera.height;

		m_dtTotalBG.SetSize( m_ScreenWidth, m_ScreenHeight );

		if( m_dtTopBG != null )
			m_dtTopBG.SetSize( m_ScreenWidth, m_dtTopBG.height);

		// Subtracting 262, about half the 525 width, centers the banner horizontally.
		m_dtWinLose.SetLocation(GUICamera.width/2 - 262f, 0);
		m_dtWinLose.SetSize(525f , 144f);
	}

	public void AddSolData(GS_BATTLE_NEWRESULT_SOLDIER solinfo)
	{
		m_NewChildDlg.AddSolData(solinfo);
	}

	public void AddItemData(GS_BATTLE_RESULT_ITEM iteminfo)
	{
		m_NewChildDlg.AddItemData(iteminfo);
	}

	public void SetBasicData(GS_BATTLE_NEWRESULT_NFY info)
	{
		m_NewChildDlg.SetBasicData(info);
	}

    public void SetBabelAbyssData(GS_BABELABYSS_RESULT_NFY info)
    {
        m_NewChildDlg.SetBabelAbyssData(info);
    }

	public void ClearSolData()
	{
		m_NewChildDlg.ClearSolData();
	}

	public void ClearItemData()
	{
		m_NewChildDlg.ClearItemData();
	}

	public void LinkData( int BattleSRewardUnique )
	{
		if ( BattleSRewardUnique > 0 )
		{
			m_CloseDlg = false;
			m_dtWinLose.Visible = false;

			m_NewChildDlg.ShowSRewardDlg(BattleSRewardUnique);
		}
		else if ( BattleSRewardUnique < 0 )
		{
			// Returning from the S-reward view restarts the close timer and shows the banner
			// again.
			if ( m_CloseDlg == false )
			{
				m_OpenTime = Time.realtimeSinceStartup;
				m_dtWinLose.Visible = true;
				m_CloseDlg = true;
			}

			m_NewChildDlg._LinkBasicData();
			m_NewChildDlg.LinkData();

			if ( m_NewChildDlg.m_bWin )
			{
				NrSound.ImmedatePlay("UI_SFX", "BATTLE", "WIN", true);
				m_dtWinLose.SetTexture("Bat_I_ResultWin");
			}
			else
			{
				NrSound.ImmedatePlay("UI_SFX", "BATTLE", "LOSE", true);
				m_dtWinLose.SetTexture("Bat_I_ResultLose");
			}

			// Middle-stage clear is only triggered here when the child has no rank effect set.
			if ( m_bClearMiddleStage == false && m_NewChildDlg.RankEffectSet == false )
			{
				NrTSingleton<NkClientLogic>.Instance.SetClearMiddleStage();
				m_bClearMiddleStage = true;
			}
		}
		else
		{
			m_CloseDlg = true;

			m_NewChildDlg._LinkBasicData();
			m_NewChildDlg.LinkData();

			if ( m_NewChildDlg.m_bWin )
			{
				m_dtWinLose.SetTexture("Bat_I_ResultWin");
			}
			else
			{
				m_dtWinLose.SetTexture("Bat_I_ResultLose");
			}

			ShowResultFx();
		}
	}

	void ShowResultFx()
	{
		if(Battle.BATTLE.ResultEffect != null)
		{
			m_goResultFX = (GameObject)Instantiate(
				Battle.BATTLE.ResultEffect, Vector3.zero, Quaternion.identity);

			m_goResultFX.SetActive(true);

			NkUtil.SetAllChildLayer(m_goResultFX, GUICamera.UILayer);

			Vector2 vecAppearPos = new Vector2(Screen.width / 2, Screen.height / 2);

			m_goResultFX.transform.position = GetEffectUIPos(vecAppearPos);
			m_goResultFX.SetActive(true);

			Transform trResult = NkUtil.GetChild(m_goResultFX.transform, "result");

			if(trResult != null)
			{
				Animation FXAni = trResult.GetComponent<Animation>();

				if(FXAni != null)
				{
					if(FXAni.isPlaying)
						FXAni.Stop();

					AnimationClip tmpClip = null;
					if(m_NewChildDlg.m_bWin)
					{
						tmpClip = FXAni.GetClip("victory");
                        FXAni.Play("victory");
						NrSound.ImmedatePlay("UI_SFX", "BATTLE", "WIN", true);
                    }
					else
					{
						tmpClip = FXAni.GetClip("defeat");
						FXAni.Play("defeat");
						NrSound.ImmedatePlay("UI_SFX", "BATTLE", "LOSE", true);
                    }

					if(tmpClip != null)
					{
						m_fResultFxTime = Time.realtimeSinceStartup + tmpClip.length;
					}
					else
					{
						// With no clip the deadline is already 1.5 seconds past but still nonzero,
						// so the next Update shows the results immediately.
						m_fResultFxTime = Time.realtimeSinceStartup - 1.5f;
					}
				}
			}

			// Update sets the real open time once the effect deadline passes.
			m_OpenTime = 0f;
		}
		else
		{
			// Without an effect asset, the banner and close timer start right away.
			m_dtWinLose.Visible = true;
			m_OpenTime = Time.realtimeSinceStartup;
			m_fResultFxTime = 0.0f;
			MonoBehaviour.Destroy(m_goResultFX);

			if (m_bClearMiddleStage == false)
			{
				NrTSingleton<NkClientLogic>.Instance.SetClearMiddleStage();
				m_bClearMiddleStage = true;
			}
		}
	}
}
