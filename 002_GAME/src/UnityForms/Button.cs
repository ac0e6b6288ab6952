/*
 * A button whose helpers fire its change delegate from code, swap its texture key, stop its
 * animation or blank its text.
 */
namespace UnityForms
{
	public class Button : UIButton
	{
		public void CallChangeDelegate()
		{
			if (this.changeDelegate != null)
			{
				this.changeDelegate(this);
			}
		}

		public void SetButtonTextureKey(string key)
		{
			base.SetTextureKey(key);
		}

		public void StopAnim()
		{
			base.StopAni();
		}

		public void DeleteSpriteText()
		{
			this.m_strText = string.Empty;
		}
	}
}
