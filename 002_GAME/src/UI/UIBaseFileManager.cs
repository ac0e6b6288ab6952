using System;
using System.Collections.Generic;
using UnityEngine;
using UnityForms;

/// <summary>
/// Builds a form's controls from its layout file, Resources/UI/&lt;path&gt;.txt: one control per line,
/// "name TAB type TAB text [TAB layer [TAB columns]]" (a toolbar's text is its tab captions split by '|';
/// a NewListBox's columns are its column layout, a control type per column split by ',').
/// </summary>
public class UIBaseFileManager
{
	private Form m_CurrentForm;

	private UIBaseFileManager()
	{
	}

	public static UIBaseFileManager Instance
	{
		get
		{
			return NrTSingleton<UIBaseFileManager>.Instance;
		}
	}

	/// <summary>
	/// The two flags are the engine loader's placement options; the layout file carries all that
	/// this loader uses.
	/// </summary>
	public void LoadFileAll(ref Form form, string path, G_ID id, bool bOption1 = false, bool bOption2 = false)
	{
		this.LoadFileAll(form, path, id, bOption1, bOption2);
	}

	public void LoadFileAll(ref Form form, string path, int id, bool bOption1 = false, bool bOption2 = false)
	{
		this.LoadFileAll(form, path, (G_ID)id, bOption1, bOption2);
	}

	/// <summary>
	/// A layout loaded into a form that keeps the id it was opened with.
	/// </summary>
	public void LoadFileAll(ref Form form, string path)
	{
		this.LoadFileAll(form, path, (G_ID)form.WindowID, false, false);
	}

	public void LoadFile(ref Form form, string path, G_ID id)
	{
		this.LoadFileAll(form, path, id, false, false);
	}

	public void LoadFileAll(Form form, string path, G_ID id, bool bOption1, bool bOption2 = false)
	{
		this.m_CurrentForm = form;
		form.WindowID = (int)id;
		form.SetLayoutPath(path);
		TextAsset layout = Resources.Load("UI/" + path) as TextAsset;
		if (layout == null)
		{
			Debug.LogError("UIBaseFileManager: no layout UI/" + path);
			return;
		}
		string[] lines = layout.text.Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			string line = lines[i].TrimEnd('\r');
			if (line.Length == 0 || line[0] == '#')
			{
				continue;
			}
			string[] fields = line.Split('\t');
			AutoSpriteControlBase control = this.MakeControl(fields[0], (fields.Length > 1) ? fields[1] : "Label");
			if (control == null)
			{
				Debug.LogError(string.Format("UIBaseFileManager: UI/{0} line {1}: unknown control type", path, i + 1));
				continue;
			}
			string text = (fields.Length > 2) ? fields[2] : string.Empty;
			if (control is Toolbar)
			{
				form.AddControl(control);
				((Toolbar)control).CreateTabs(text.Split('|'));
			}
			else
			{
				control.Text = text;
				form.AddControl(control);
			}
			if (fields.Length > 3)
			{
				int.TryParse(fields[3], out control.Layer);
			}
			if (fields.Length > 4 && control is NewListBox)
			{
				((NewListBox)control).SetColumnTypes(fields[4].Split(','));
			}
		}
		Button close = form.GetControl(UIDataManager.closeButtonName) as Button;
		if (close != null)
		{
			form.closeButton = close;
			close.AddValueChangedDelegate(new EZValueChangedDelegate(form.CloseForm));
		}
	}

	/// <summary>
	/// A control of the form loaded last, looked up by its layout name.
	/// </summary>
	public void CreateControl<T>(ref T control, string name) where T : AutoSpriteControlBase
	{
		control = (this.m_CurrentForm == null) ? null : (this.m_CurrentForm.GetControl(name) as T);
	}

	/// <summary>
	/// The form's close button: the layout's one, or a new button that closes the form.
	/// </summary>
	public void CreateCloseButton(ref Button closeButton, string name, bool scale)
	{
		if (this.m_CurrentForm == null)
		{
			return;
		}
		closeButton = this.m_CurrentForm.GetControl(name) as Button;
		if (closeButton == null)
		{
			closeButton = this.MakeControl(name, "Button") as Button;
			this.m_CurrentForm.AddControl(closeButton);
			closeButton.AddValueChangedDelegate(new EZValueChangedDelegate(this.m_CurrentForm.CloseForm));
		}
		this.m_CurrentForm.closeButton = closeButton;
	}

	/// <summary>
	/// A new control of a layout type; null for a type the layouts don't have.
	/// </summary>
	public AutoSpriteControlBase MakeControl(string name, string type)
	{
		GameObject go = new GameObject(name);
		switch (type)
		{
		case "Label":
			return go.AddComponent<UnityForms.Label>();
		case "Button":
			return go.AddComponent<UnityForms.Button>();
		case "DrawTexture":
			return go.AddComponent<DrawTexture>();
		case "ItemTexture":
			return go.AddComponent<ItemTexture>();
		case "Box":
			return go.AddComponent<Box>();
		case "CheckBox":
			return go.AddComponent<CheckBox>();
		case "Toggle":
			return go.AddComponent<Toggle>();
		case "HorizontalSlider":
			return go.AddComponent<HorizontalSlider>();
		case "TextField":
			return go.AddComponent<TextField>();
		case "ChatLabel":
			return go.AddComponent<ChatLabel>();
		case "Toolbar":
			return go.AddComponent<Toolbar>();
		case "NewListBox":
			return go.AddComponent<NewListBox>();
		case "ListBox":
			return go.AddComponent<ListBox>();
		case "DropDownList":
			return go.AddComponent<DropDownList>();
		case "FlashLabel":
			return go.AddComponent<FlashLabel>();
		case "ScrollLabel":
			return go.AddComponent<ScrollLabel>();
		case "ProgressBar":
			return go.AddComponent<ProgressBar>();
		case "ImageView":
			return go.AddComponent<ImageView>();
		case "UIButton":
			return go.AddComponent<UIButton>();
		}
		UnityEngine.Object.Destroy(go);
		return null;
	}
}
