using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace UnityForms
{
	/// <summary>
	/// Opens forms by G_ID (the class comes from FormRegistry), keeps the open ones in the order they
	/// were shown, runs their frame updates and closes them. Also the host's view of the screen:
	/// DescribeShown, ClickControl and InputText.
	/// </summary>
	public class FormsManager
	{
		public const int FORM_TYPE_MAIN = 1;

		public const int FORM_TYPE_POPUP = 2;

		public enum eMAIN_UI_VISIBLE_MODE
		{
			NORMAL,
			HIDE
		}

		private Dictionary<G_ID, Form> m_Forms = new Dictionary<G_ID, Form>();

		private List<Form> m_ShowOrder = new List<Form>();

		private List<G_ID> m_ReserveDelete = new List<G_ID>();

		private FormsManager()
		{
		}

		public static FormsManager Instance
		{
			get
			{
				return NrTSingleton<FormsManager>.Instance;
			}
		}

		/// <summary>
		/// The player's own character is kept at index 1 of the character manager.
		/// </summary>
		public static int GetCharUserPIdx()
		{
			return 1;
		}

		public Form GetForm(G_ID id)
		{
			Form form;
			if (this.m_Forms.TryGetValue(id, out form))
			{
				return form;
			}
			return null;
		}

		public Form GetForm(int id)
		{
			return this.GetForm((G_ID)id);
		}

		public Form GetFormWidthoutLock(G_ID id)
		{
			return this.GetForm(id);
		}

		public bool IsForm(G_ID id)
		{
			return this.m_Forms.ContainsKey(id);
		}

		public bool IsShow(G_ID id)
		{
			Form form = this.GetForm(id);
			return form != null && form.Visible;
		}

		public bool IsShow(int id)
		{
			return this.IsShow((G_ID)id);
		}

		/// <summary>
		/// The open form of that G_ID, or a new one: made from its class, laid out, set up; then shown.
		/// </summary>
		public Form LoadForm(G_ID id)
		{
			Form form = this.GetForm(id);
			if (form == null)
			{
				form = this.CreateForm(id);
				if (form == null)
				{
					return null;
				}
			}
			form.Show();
			return form;
		}

		public Form LoadForm(int id)
		{
			return this.LoadForm((G_ID)id);
		}

		/// <summary>
		/// A form that can stand several times (one per call); bShow says whether it shows at once.
		/// </summary>
		public Form LoadGroupForm(G_ID id, bool bShow)
		{
			Form form = this.GetForm(id);
			if (form == null)
			{
				form = this.CreateForm(id);
				if (form == null)
				{
					return null;
				}
			}
			if (bShow)
			{
				form.Show();
			}
			return form;
		}

		public Form LoadGroupForm(int id, bool bShow)
		{
			return this.LoadGroupForm((G_ID)id, bShow);
		}

		public void ShowForm(G_ID id)
		{
			this.LoadForm(id);
		}

		public void Show(G_ID id)
		{
			this.LoadForm(id);
		}

		public void Hide(G_ID id)
		{
			Form form = this.GetForm(id);
			if (form != null)
			{
				form.Hide();
			}
		}

		/// <summary>
		/// Shows the form if it is hidden or not open, hides it if it is shown.
		/// </summary>
		public void ShowHide(G_ID id)
		{
			if (this.IsShow(id))
			{
				this.Hide(id);
			}
			else
			{
				this.LoadForm(id);
			}
		}

		public void CloseForm(G_ID id)
		{
			Form form = this.GetForm(id);
			if (form != null)
			{
				this.CloseForm(form);
			}
		}

		public void CloseForm(Form form)
		{
			if (form == null || form.IsClosed)
			{
				return;
			}
			List<G_ID> ids = new List<G_ID>();
			foreach (KeyValuePair<G_ID, Form> pair in this.m_Forms)
			{
				if (pair.Value == form)
				{
					ids.Add(pair.Key);
				}
			}
			for (int i = 0; i < ids.Count; i++)
			{
				this.m_Forms.Remove(ids[i]);
			}
			this.m_ShowOrder.Remove(form);
			form.DestroyForm();
		}

		/// <summary>
		/// Closes every open form but the ones listed.
		/// </summary>
		public void CloseAllExcepts(params G_ID[] keep)
		{
			List<Form> forms = new List<Form>(this.m_Forms.Values);
			for (int i = 0; i < forms.Count; i++)
			{
				if (Array.IndexOf(keep, (G_ID)forms[i].WindowID) < 0)
				{
					this.CloseForm(forms[i]);
				}
			}
		}

		/// <summary>
		/// The form closes at the start of the next frame (it may still be running its handler now).
		/// </summary>
		public void AddReserveDeleteForm(int windowID)
		{
			if (!this.m_ReserveDelete.Contains((G_ID)windowID))
			{
				this.m_ReserveDelete.Add((G_ID)windowID);
			}
		}

		/// <summary>
		/// The nearest depth any open form sits at (the smallest z).
		/// </summary>
		public float GetTopMostZ()
		{
			float z = UIPanelManager.UI_DEPTH;
			foreach (Form form in this.m_Forms.Values)
			{
				z = Mathf.Min(z, form.GetLocationZ());
			}
			return z;
		}

		/// <summary>
		/// The shown form under the mouse, top-most first; -1 when none.
		/// </summary>
		public int MouseOverFormID()
		{
			Vector3 point = GUICamera.ScreenToGUIPoint(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
			List<Form> forms = this.GetShownTopFirst();
			for (int i = 0; i < forms.Count; i++)
			{
				Vector3 pos = forms[i].GetLocation();
				if (point.x >= pos.x && point.x <= pos.x + forms[i].GetSizeX() && point.y <= pos.y && point.y >= pos.y - forms[i].GetSizeY())
				{
					return forms[i].WindowID;
				}
			}
			return -1;
		}

		public bool IsMouseOverForm()
		{
			return this.MouseOverFormID() != -1;
		}

		public void HideMainUI()
		{
			this.Main_UI_Show(eMAIN_UI_VISIBLE_MODE.HIDE);
		}

		/// <summary>
		/// Shows or hides the lobby's main window.
		/// </summary>
		public void Main_UI_Show(eMAIN_UI_VISIBLE_MODE mode)
		{
			Form main = this.GetForm(G_ID.LOBBY_DLG);
			if (main == null)
			{
				return;
			}
			if (mode == eMAIN_UI_VISIBLE_MODE.NORMAL)
			{
				main.Show();
			}
			else
			{
				main.Hide();
			}
		}

		/// <summary>
		/// Hangs an effect under a control: the effect's bundle object, named
		/// UIDataManager.AttachEffectKeyName and centred on the control; the control's effect delegates get it.
		/// </summary>
		public void RequestAttachUIEffect(string effectPath, AutoSpriteControlBase control, Vector2 size, object param = null)
		{
			if (control != null)
			{
				this.AttachEffect(TsBundle.Holder.TryGetOrCreateBundle(effectPath, NkBundleCallBack.UIBundleStackName), effectPath, control, size, param);
			}
		}

		/// <summary>
		/// The same for an effect named by its code, whose bundle the effect manager names.
		/// </summary>
		public void AttachEffectKey(string effectKey, AutoSpriteControlBase control, Vector2 size, object param = null)
		{
			if (control != null && !string.IsNullOrEmpty(effectKey))
			{
				this.AttachEffect(NkEffectManager.CreateWItem(effectKey), effectKey, control, size, param);
			}
		}

		private void AttachEffect(TsBundle.WWWItem item, string effectKey, AutoSpriteControlBase control, Vector2 size, object param)
		{
			item.SetItemType(TsBundle.ItemType.EFFECT);
			item.SetCallback(delegate(TsBundle.WWWItem done, object obj)
			{
				GameObject prefab = done.mainAsset as GameObject;
				// The control may have gone with its form while the bundle loaded.
				if (prefab == null || control == null)
				{
					return;
				}
				GameObject effect = (GameObject)UnityEngine.Object.Instantiate(prefab);
				effect.name = NrTSingleton<UIDataManager>.Instance.AttachEffectKeyName;
				effect.transform.parent = control.transform;
				effect.transform.localPosition = new Vector3(size.x / 2f, -size.y / 2f, -1f);
				control.OnEffectLoaded(effectKey, effect, param);
			}, param);
			TsImmortal.bundleService.RequestDownloadCoroutine(item, TsBundle.DownGroup.UI, false);
		}

		public MsgBoxUI ShowMessageBox(string title, string message, eMsgType type, YesDelegate yes = null, object param = null)
		{
			MsgBoxUI msgBox = this.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
			if (msgBox != null)
			{
				msgBox.SetMsg(yes, param, title, message, type, 2);
			}
			return msgBox;
		}

		/// <summary>
		/// One frame: forms set for closing close, then every shown form (and those that always
		/// update) runs its Update.
		/// </summary>
		public void Update()
		{
			for (int i = 0; i < this.m_ReserveDelete.Count; i++)
			{
				this.CloseForm(this.m_ReserveDelete[i]);
			}
			this.m_ReserveDelete.Clear();
			List<Form> forms = new List<Form>(this.m_Forms.Values);
			for (int i = 0; i < forms.Count; i++)
			{
				if (!forms[i].IsClosed && (forms[i].Visible || forms[i].AlwaysUpdate))
				{
					forms[i].Update();
				}
			}
		}

		/// <summary>
		/// Each shown form, top-most first: "== Class G_ID", then "  name [Type] text" per visible control.
		/// </summary>
		public string DescribeShown()
		{
			StringBuilder sb = new StringBuilder();
			List<Form> forms = this.GetShownTopFirst();
			for (int i = 0; i < forms.Count; i++)
			{
				sb.Append("== ").Append(forms[i].GetType().Name).Append(' ').Append(((G_ID)forms[i].WindowID).ToString()).Append('\n');
				List<AutoSpriteControlBase> controls = forms[i].Controls;
				for (int j = 0; j < controls.Count; j++)
				{
					if (controls[j] != null && controls[j].Visible)
					{
						sb.Append("  ").Append(controls[j].name).Append(" [").Append(controls[j].GetType().Name).Append("] ").Append(controls[j].DescribeText()).Append('\n');
					}
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Presses the named control of the top-most shown form that has it. "list:row" presses a row of
		/// a list, "list:row:column" a control in that row, "toolbar#tab" a tab. False if nothing took it.
		/// </summary>
		public bool ClickControl(string controlName)
		{
			AutoSpriteControlBase control = this.FindShownControl(controlName);
			if (control == null)
			{
				return false;
			}
			return control.OnClick();
		}

		/// <summary>
		/// Types into the named text field of the top-most shown form that has it.
		/// </summary>
		public bool InputText(string controlName, string text)
		{
			UITextField field = this.FindShownControl(controlName) as UITextField;
			if (field == null || !field.Visible || !field.controlIsEnabled)
			{
				return false;
			}
			field.InputText(text);
			return true;
		}

		internal void OnFormShown(Form form)
		{
			G_ID id = (G_ID)form.WindowID;
			if (!this.m_Forms.ContainsKey(id))
			{
				this.m_Forms.Add(id, form);
			}
			if (this.m_Forms[id] == form)
			{
				// Shown again before its deferred close: it stays.
				this.m_ReserveDelete.Remove(id);
			}
			this.m_ShowOrder.Remove(form);
			this.m_ShowOrder.Add(form);
		}

		private Form CreateForm(G_ID id)
		{
			Type type = FormRegistry.GetFormType(id);
			if (type == null)
			{
				Debug.LogWarning("FormsManager: no form class for " + id);
				return null;
			}
			Form form = (Form)Activator.CreateInstance(type);
			form.WindowID = (int)id;
			this.m_Forms[id] = form;
			try
			{
				form.InitializeComponent();
				form.SetComponent();
				form.InitData();
			}
			catch
			{
				// A form that fails its setup does not stay open half made.
				this.m_Forms.Remove(id);
				this.m_ShowOrder.Remove(form);
				form.Discard();
				throw;
			}
			return form;
		}

		/// <summary>
		/// Shown forms, top-most first: TopMost forms above the others, then the latest shown first.
		/// </summary>
		private List<Form> GetShownTopFirst()
		{
			List<Form> result = new List<Form>();
			for (int pass = 0; pass < 2; pass++)
			{
				for (int i = this.m_ShowOrder.Count - 1; i >= 0; i--)
				{
					Form form = this.m_ShowOrder[i];
					if (form.Visible && !form.IsClosed && form.TopMost == (pass == 0))
					{
						result.Add(form);
					}
				}
			}
			return result;
		}

		private AutoSpriteControlBase FindShownControl(string controlName)
		{
			if (string.IsNullOrEmpty(controlName))
			{
				return null;
			}
			string[] parts = controlName.Split(':');
			string[] tab = parts[0].Split('#');
			List<Form> forms = this.GetShownTopFirst();
			for (int i = 0; i < forms.Count; i++)
			{
				AutoSpriteControlBase control = forms[i].GetControl(tab[0]);
				if (control == null || !control.Visible)
				{
					continue;
				}
				if (tab.Length > 1)
				{
					Toolbar toolbar = control as Toolbar;
					int tabIndex;
					if (toolbar == null || !int.TryParse(tab[1], out tabIndex) || tabIndex < 0 || tabIndex >= toolbar.Count)
					{
						return null;
					}
					return toolbar.Control_Tab[tabIndex];
				}
				if (parts.Length > 1)
				{
					UIScrollList list = control as UIScrollList;
					int row;
					if (list == null || !int.TryParse(parts[1], out row))
					{
						return null;
					}
					UIListItemContainer item = list.GetItem(row);
					int column;
					if (item == null || parts.Length == 2 || !int.TryParse(parts[2], out column))
					{
						return item;
					}
					return item.GetElement(column);
				}
				return control;
			}
			return null;
		}
	}
}
