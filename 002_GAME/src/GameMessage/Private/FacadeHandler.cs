using System;
using System.Collections.Generic;
using Teldetec.Framework.Stage;
using UnityForms;

namespace GameMessage.Private
{
	/// <summary>
	/// The game's way into the stage system: one stage object per Scene.Type, found among the
	/// AStage classes by the type each one reports.
	/// </summary>
	public static class FacadeHandler
	{
		private static Dictionary<Scene.Type, AStage> s_kStages;

		private static Dictionary<Scene.Type, AStage> Stages
		{
			get
			{
				if (s_kStages == null)
				{
					s_kStages = new Dictionary<Scene.Type, AStage>();
					foreach (Type kType in typeof(AStage).Assembly.GetTypes())
					{
						if (kType.IsSubclassOf(typeof(AStage)) && !kType.IsAbstract && kType.GetConstructor(Type.EmptyTypes) != null)
						{
							AStage kStage = (AStage)Activator.CreateInstance(kType);
							s_kStages[kStage.SceneType()] = kStage;
						}
					}
				}
				return s_kStages;
			}
		}

		public static AStage GetStage(Scene.Type eType)
		{
			AStage kStage;
			if (!Stages.TryGetValue(eType, out kStage))
			{
				TsLog.LogError("FacadeHandler: no stage for {0}", eType);
				return null;
			}
			return kStage;
		}

		public static void MoveStage(Scene.Type eType)
		{
			AStage kStage = GetStage(eType);
			if (kStage != null)
			{
				StageSystem.MoveStage(kStage);
			}
		}

		public static void PushStage(Scene.Type eType)
		{
			AStage kStage = GetStage(eType);
			if (kStage != null)
			{
				StageSystem.PushStage(kStage);
			}
		}

		/// <summary>
		/// The patch check has ended (bInstalled: a pack was installed). The download dialog then
		/// offers the start button, which moves on to login.
		/// </summary>
		public static void EndNPATCHDownLoad(bool bInstalled)
		{
			Mobile_NewDownloadDlg kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MOBILE_NEW_DOWNLOAD) as Mobile_NewDownloadDlg;
			if (kDlg != null)
			{
				kDlg.ShowStartButton(true);
			}
			else
			{
				MoveStage(Scene.Type.LOGIN);
			}
		}
	}
}
