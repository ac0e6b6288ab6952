namespace GameMessage.Private
{
	/// <summary>
	/// The game's messages that MsgHandler runs by name: the battle result and the lookups
	/// (text colours, file names, the reserved-word filter) the dialogs ask for.
	/// </summary>
	public static class GameHandler
	{
		/// <summary>
		/// The battle's result has come (after a relogin, watched as an observer): the battle takes
		/// no more orders and leaves as at its close.
		/// </summary>
		public static void Rcv_BATTLE_RESULT()
		{
			if (Battle.BATTLE != null)
			{
				Battle.BATTLE.GS_BATTLE_CLOSE_NFY(new PROTOCOL.GAME.GS_BATTLE_CLOSE_NFY());
			}
		}

		public static string GetTextColor(string strColorKey)
		{
			return NrTSingleton<CTextParser>.Instance.GetTextColor(strColorKey);
		}

		public static string UIBundleStackName()
		{
			return NkBundleCallBack.UIBundleStackName;
		}

		/// <summary>The bundle of the effect code (EFFECT_INFO), empty for an unknown code.</summary>
		public static string EffectFileName(string strEffectCode)
		{
			EFFECT_INFO kInfo = NrTSingleton<NrBaseTableManager>.Instance.GetResource<EFFECT_INFO>(strEffectCode);
			return (kInfo == null) ? string.Empty : kInfo.BUNDLEPATH;
		}

		public static string GetLegendTypeToString(int iCharKind, byte ui8Grade)
		{
			return NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendType(iCharKind, ui8Grade).ToString();
		}

		/// <summary>The kind's portrait at the grade, empty for an unknown kind.</summary>
		public static string PortraitFileName(int nCharKind, int iGrade)
		{
			NrCharKindInfo kInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(nCharKind);
			return (kInfo == null) ? string.Empty : kInfo.GetPortraitFile1((byte)iGrade, string.Empty);
		}

		/// <summary>"true" while the reserved-word table holds words to filter.</summary>
		public static string ReservedWordManagerIsUse()
		{
			return NrTSingleton<ReservedWordManager>.Instance.IsUse().ToString().ToLower();
		}

		public static string ReservedWordManagerReplaceWord(string strText)
		{
			return NrTSingleton<ReservedWordManager>.Instance.ReplaceWord(strText);
		}
	}
}
