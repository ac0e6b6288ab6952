namespace UnityForms
{
	/// <summary>
	/// ItemTexture showing an owned soldier (kept apart: it needs the soldier model).
	/// </summary>
	public partial class ItemTexture
	{
		public void SetSolImageTexure(eCharImageType type, NkSoldierInfo solInfo, bool showLevel = true)
		{
			this.data = solInfo;
			base.SetTexture(type, (solInfo == null) ? 0 : solInfo.GetCharKind(), (solInfo == null) ? -1 : (int)solInfo.GetGrade(), string.Empty);
		}
	}
}
