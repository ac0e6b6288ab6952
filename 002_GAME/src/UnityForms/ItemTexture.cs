namespace UnityForms
{
	/// <summary>
	/// The picture of an item or a soldier; it keeps what it shows as its data.
	/// </summary>
	public partial class ItemTexture : DrawTexture
	{
		public UIListItemContainer Container;

		public void SetItemTexture(int itemUnique)
		{
			base.SetTextureKey("item/" + itemUnique);
		}

		public void SetItemTexture(GAME.ITEM item)
		{
			this.SetItemTexture(item, true, true, 1f);
		}

		public void SetItemTexture(GAME.ITEM item, bool showNum, bool showLevel = true, float scale = 1f)
		{
			this.data = item;
			base.SetTextureKey((item == null) ? string.Empty : ("item/" + item.m_nItemUnique));
		}

		public void SetSolImageTexure(eCharImageType type, int charKind, int grade = -1)
		{
			base.SetTexture(type, charKind, grade, string.Empty);
		}

		public void SetSolImageTexure(eCharImageType type, NkListSolInfo solInfo)
		{
			this.SetSolImageTexure(type, solInfo, true);
		}

		/// <summary>
		/// Shows a soldier of a list; showInfo says whether its level and grade marks are drawn.
		/// </summary>
		public void SetSolImageTexure(eCharImageType type, NkListSolInfo solInfo, bool showInfo)
		{
			this.data = solInfo;
			if (solInfo == null)
			{
				base.SetTextureKey(type.ToString());
				return;
			}
			base.SetTexture(type, solInfo.SolCharKind, solInfo.SolGrade, solInfo.SolCostumePortraitPath ?? string.Empty);
		}

		public void ClearData()
		{
			this.data = null;
			base.SetTextureKey(string.Empty);
		}
	}
}
