using UnityEngine;

namespace UnityForms
{
	/// <summary>
	/// A row of tabs; one panel manager keeps which tab is current.
	/// </summary>
	public class Toolbar : AutoSpriteControlBase
	{
		public UIPanelTab[] Control_Tab = new UIPanelTab[0];

		protected UIPanelManager m_PanelManager = new UIPanelManager();

		public int Count
		{
			get
			{
				return this.Control_Tab.Length;
			}
		}

		public UIPanelTab CurrentPanel
		{
			get
			{
				return this.m_PanelManager.CurrentPanel;
			}
		}

		/// <summary>
		/// Makes one tab per caption, the first one current.
		/// </summary>
		public void CreateTabs(string[] captions)
		{
			this.Control_Tab = new UIPanelTab[captions.Length];
			for (int i = 0; i < captions.Length; i++)
			{
				GameObject go = new GameObject(string.Format("{0}#{1}", base.name, i));
				go.transform.parent = base.transform;
				UIPanelTab tab = go.AddComponent<UIPanelTab>();
				tab.index = i;
				tab.panelManager = this.m_PanelManager;
				tab.Text = captions[i];
				this.Control_Tab[i] = tab;
			}
			this.m_PanelManager.CurrentPanel = (captions.Length > 0) ? this.Control_Tab[0] : null;
		}

		/// <summary>
		/// Moves the highlight to a tab; the tab's delegate is not run.
		/// </summary>
		public void SetSelectTabIndex(int index)
		{
			if (index >= 0 && index < this.Control_Tab.Length)
			{
				this.m_PanelManager.CurrentPanel = this.Control_Tab[index];
			}
		}

		/// <summary>
		/// Lines the visible tabs up from the left edge in their order.
		/// </summary>
		public void RePositionOnly()
		{
			float x = 0f;
			for (int i = 0; i < this.Control_Tab.Length; i++)
			{
				if (this.Control_Tab[i].Visible)
				{
					this.Control_Tab[i].SetLocationX(x);
					x += this.Control_Tab[i].width;
				}
			}
		}

		public override string DescribeText()
		{
			string text = string.Empty;
			for (int i = 0; i < this.Control_Tab.Length; i++)
			{
				if (!this.Control_Tab[i].Visible)
				{
					continue;
				}
				string caption = (this.Control_Tab[i].Text.Length > 0) ? this.Control_Tab[i].Text : i.ToString();
				text += (this.Control_Tab[i] == this.CurrentPanel) ? ("[" + caption + "] ") : (caption + " ");
			}
			return text.TrimEnd();
		}
	}
}
