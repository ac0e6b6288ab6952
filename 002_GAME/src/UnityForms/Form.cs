using System.Collections.Generic;
using UnityEngine;

namespace UnityForms
{
	/// <summary>
	/// A window of the game. Its layout (loaded by UIBaseFileManager) gives it named controls under
	/// its panel; FormsManager creates it by G_ID, shows, updates and closes it.
	/// </summary>
	public class Form
	{
		public enum ChildLocation
		{
			LEFT,
			RIGHT,
			TOP,
			BOTTOM,
			BOTTOM_LEFT
		}

		public bool Scale;

		public bool Draggable = true;

		public bool TopMost;

		public bool AlwaysUpdate;

		public bool ChangeSceneDestory = true;

		public bool bCloseAni;

		public int ShowSceneType;

		public int p_nCharKind;

		public int p_nSelectIndex;

		public UIGuideProcessor m_UIGuideProcessor;

		public Button BLACK_BG;

		/// <summary>
		/// The layout's close button (named UIDataManager.closeButtonName), pressed to close the form.
		/// </summary>
		public Button closeButton;

		/// <summary>
		/// The form itself, passed by reference to the layout loader.
		/// </summary>
		protected Form m_Form;

		protected UIButton _Touch;

		protected List<int> guideWinIDList = new List<int>();

		protected int m_nWindowID;

		protected bool m_bVisible;

		protected bool m_bClosed;

		/// <summary>
		/// The layout path the form was loaded from.
		/// </summary>
		protected string m_FormPath = string.Empty;

		protected List<AutoSpriteControlBase> m_Controls = new List<AutoSpriteControlBase>();

		protected Dictionary<string, AutoSpriteControlBase> m_ControlByName = new Dictionary<string, AutoSpriteControlBase>();

		protected Dictionary<int, bool> m_LayerShown = new Dictionary<int, bool>();

		protected Dictionary<G_ID, ChildLocation> m_ChildForms = new Dictionary<G_ID, ChildLocation>();

		protected InteractivePanel m_Panel;

		public Form()
		{
			this.m_Form = this;
			this.m_UIGuideProcessor = new UIGuideProcessor(this);
			GameObject go = new GameObject(base.GetType().Name);
			this.m_Panel = go.AddComponent<InteractivePanel>();
			go.SetActive(false);
		}

		public int WindowID
		{
			get
			{
				return this.m_nWindowID;
			}
			set
			{
				this.m_nWindowID = value;
			}
		}

		public G_ID Orignal_ID
		{
			get
			{
				return (G_ID)this.m_nWindowID;
			}
		}

		public InteractivePanel InteractivePanel
		{
			get
			{
				return this.m_Panel;
			}
		}

		public bool Visible
		{
			get
			{
				return this.m_bVisible;
			}
			set
			{
				if (value)
				{
					this.Show();
				}
				else
				{
					this.Hide();
				}
			}
		}

		public bool IsClosed
		{
			get
			{
				return this.m_bClosed;
			}
		}

		public List<AutoSpriteControlBase> Controls
		{
			get
			{
				return this.m_Controls;
			}
		}

		public virtual void InitializeComponent()
		{
		}

		public virtual void SetComponent()
		{
		}

		public virtual void InitData()
		{
		}

		public virtual void Update()
		{
		}

		public virtual void AfterShow()
		{
		}

		public virtual void ChangedResolution()
		{
		}

		public virtual void Show()
		{
			// A closed form's objects are gone (the engine refuses them), so a late callback can't bring it back.
			if (this.m_bClosed)
			{
				return;
			}
			this.m_bVisible = true;
			this.m_Panel.gameObject.SetActive(true);
			NrTSingleton<FormsManager>.Instance.OnFormShown(this);
			this.AfterShow();
		}

		public virtual void Hide()
		{
			this.m_bVisible = false;
			this.m_Panel.gameObject.SetActive(false);
		}

		public virtual void OnClose()
		{
		}

		/// <summary>
		/// The form leaves the screen now and closes at the start of the next frame, so the handler
		/// that closed it still finds it open; CloseNow closes it at once.
		/// </summary>
		public virtual void Close()
		{
			this.m_bVisible = false;
			this.m_Panel.gameObject.SetActive(false);
			NrTSingleton<FormsManager>.Instance.AddReserveDeleteForm(this.m_nWindowID);
		}

		/// <summary>
		/// The close button's handler (and the black background's): closes the form.
		/// </summary>
		public virtual void CloseForm(IUIObject obj)
		{
			this.Close();
		}

		public void CloseNow()
		{
			NrTSingleton<FormsManager>.Instance.CloseForm(this);
		}

		/// <summary>
		/// Called by the manager when the form goes: OnClose runs, then its objects are destroyed.
		/// </summary>
		public void DestroyForm()
		{
			if (this.m_bClosed)
			{
				return;
			}
			this.m_bClosed = true;
			this.m_bVisible = false;
			this.OnClose();
			this.HideTouch(true);
			Object.Destroy(this.m_Panel.gameObject);
		}

		/// <summary>
		/// Drops a form whose setup failed, without running its close handlers.
		/// </summary>
		internal void Discard()
		{
			this.m_bClosed = true;
			this.m_bVisible = false;
			Object.Destroy(this.m_Panel.gameObject);
		}

		/// <summary>
		/// Adds a control made from the layout; the first control of a name is the one GetControl finds.
		/// </summary>
		public void AddControl(AutoSpriteControlBase control)
		{
			control.transform.parent = this.m_Panel.transform;
			this.m_Controls.Add(control);
			if (!this.m_ControlByName.ContainsKey(control.name))
			{
				this.m_ControlByName.Add(control.name, control);
			}
		}

		public void SetLayoutPath(string path)
		{
			this.m_FormPath = path;
		}

		public AutoSpriteControlBase GetControl(string name)
		{
			AutoSpriteControlBase control;
			if (name != null && this.m_ControlByName.TryGetValue(name, out control))
			{
				return control;
			}
			return null;
		}

		/// <summary>
		/// Shows or hides every control on a layer of the layout.
		/// </summary>
		public void SetShowLayer(int layer, bool bVisible = true)
		{
			this.m_LayerShown[layer] = bVisible;
			for (int i = 0; i < this.m_Controls.Count; i++)
			{
				if (this.m_Controls[i].Layer == layer)
				{
					this.m_Controls[i].Visible = bVisible;
				}
			}
		}

		/// <summary>
		/// Same as SetShowLayer(layer, bVisible); the layout has no nested layers, so the flag
		/// for children changes nothing more.
		/// </summary>
		public void SetShowLayer(int layer, bool bVisible, bool bWithChildren)
		{
			this.SetShowLayer(layer, bVisible);
		}

		/// <summary>
		/// Shows or hides the layers from first to last (inclusive).
		/// </summary>
		public void SetShowLayer(int firstLayer, int lastLayer, bool bVisible)
		{
			for (int layer = firstLayer; layer <= lastLayer; layer++)
			{
				this.SetShowLayer(layer, bVisible);
			}
		}

		/// <summary>
		/// Shows the layers from first to last (inclusive) and hides the other layers.
		/// </summary>
		public void ShowLayer(int first, int last)
		{
			for (int i = 0; i < this.m_Controls.Count; i++)
			{
				int layer = this.m_Controls[i].Layer;
				if (layer != 0)
				{
					this.m_Controls[i].Visible = layer >= first && layer <= last;
				}
			}
		}

		public bool IsShowLayer(int layer)
		{
			bool show;
			return !this.m_LayerShown.TryGetValue(layer, out show) || show;
		}

		/// <summary>
		/// Moves every control of a layer by an amount in a direction.
		/// </summary>
		public void MoveLayer(int layer, ChildLocation direction, float amount)
		{
			Vector3 delta = Vector3.zero;
			switch (direction)
			{
			case ChildLocation.LEFT:
				delta.x = -amount;
				break;
			case ChildLocation.RIGHT:
				delta.x = amount;
				break;
			case ChildLocation.TOP:
				delta.y = amount;
				break;
			case ChildLocation.BOTTOM:
				delta.y = -amount;
				break;
			case ChildLocation.BOTTOM_LEFT:
				delta.x = -amount;
				delta.y = -amount;
				break;
			}
			for (int i = 0; i < this.m_Controls.Count; i++)
			{
				if (this.m_Controls[i].Layer == layer)
				{
					this.m_Controls[i].transform.localPosition += delta;
				}
			}
		}

		/// <summary>
		/// The layer moves at once; the animation takes no frames here.
		/// </summary>
		public void MoveLayerWithAni(int layer, ChildLocation direction, float amount, float time)
		{
			this.MoveLayer(layer, direction, amount);
		}

		public void SetLayerZ(int layer, float z)
		{
			for (int i = 0; i < this.m_Controls.Count; i++)
			{
				if (this.m_Controls[i].Layer == layer)
				{
					this.m_Controls[i].SetLocationZ(z);
				}
			}
		}

		/// <summary>
		/// Opens another form next to this one (placed on the given side).
		/// </summary>
		public Form SetChildForm(G_ID id, ChildLocation location)
		{
			this.m_ChildForms[id] = location;
			Form child = NrTSingleton<FormsManager>.Instance.LoadForm(id);
			if (child == null)
			{
				return null;
			}
			Vector3 pos = this.GetLocation();
			switch (location)
			{
			case ChildLocation.LEFT:
				pos.x -= child.GetSizeX();
				break;
			case ChildLocation.RIGHT:
				pos.x += this.GetSizeX();
				break;
			case ChildLocation.TOP:
				pos.y += child.GetSizeY();
				break;
			case ChildLocation.BOTTOM:
			case ChildLocation.BOTTOM_LEFT:
				pos.y -= this.GetSizeY();
				break;
			}
			child.SetLocation(pos);
			return child;
		}

		public void ShowBlackBG(float alpha = 0.5f)
		{
			if (this.BLACK_BG == null)
			{
				GameObject go = new GameObject("BLACK_BG");
				go.transform.parent = this.m_Panel.transform;
				this.BLACK_BG = go.AddComponent<Button>();
				this.BLACK_BG.SetSize(GUICamera.width, GUICamera.height);
				this.BLACK_BG.SetValueChangedDelegate(new EZValueChangedDelegate(this.CloseForm));
			}
			this.BLACK_BG.SetAlpha(alpha);
			this.BLACK_BG.Visible = true;
		}

		/// <summary>
		/// Hides the tutorial pointer; with closeUI also closes the guide windows shown for this form.
		/// </summary>
		public void HideTouch(bool closeUI)
		{
			if (this._Touch != null && this._Touch.gameObject != null)
			{
				this._Touch.gameObject.SetActive(false);
			}
			if (!closeUI)
			{
				return;
			}
			for (int i = 0; i < this.guideWinIDList.Count; i++)
			{
				UI_UIGuide guide = NrTSingleton<FormsManager>.Instance.GetForm((G_ID)this.guideWinIDList[i]) as UI_UIGuide;
				if (guide != null)
				{
					guide.CloseUI = true;
				}
			}
			this._Touch = null;
		}

		public Vector3 GetLocation()
		{
			return this.m_Panel.transform.localPosition;
		}

		public float GetLocationX()
		{
			return this.m_Panel.transform.localPosition.x;
		}

		public float GetLocationY()
		{
			return this.m_Panel.transform.localPosition.y;
		}

		public float GetLocationZ()
		{
			return this.m_Panel.transform.localPosition.z;
		}

		public void SetLocation(Vector3 pos)
		{
			this.m_Panel.transform.localPosition = pos;
		}

		public void SetLocation(float x, float y)
		{
			this.SetLocation(new Vector3(x, y, this.GetLocationZ()));
		}

		public void SetLocation(float x, float y, float z)
		{
			this.SetLocation(new Vector3(x, y, z));
		}

		public void SetLocationX(float x)
		{
			this.SetLocation(new Vector3(x, this.GetLocationY(), this.GetLocationZ()));
		}

		public void SetLocationZ(float z)
		{
			this.SetLocation(new Vector3(this.GetLocationX(), this.GetLocationY(), z));
		}

		/// <summary>
		/// Puts the form at a depth that the manager's reordering leaves alone.
		/// </summary>
		public void DonotDepthChange(float z)
		{
			this.TopMost = true;
			this.SetLocationZ(z);
		}

		public void SetLocationZ_DepthChange(float z, bool depthChange = true)
		{
			this.TopMost = !depthChange;
			this.SetLocationZ(z);
		}

		/// <summary>
		/// Places this form just right of another form, top edges aligned.
		/// </summary>
		public void SetLocationByForm(Form form)
		{
			if (form == null)
			{
				return;
			}
			this.SetLocation(form.GetLocationX() + form.GetSizeX(), form.GetLocationY());
		}

		public Vector2 GetSize()
		{
			return new Vector2(this.m_Panel.width, this.m_Panel.height);
		}

		public float GetSizeX()
		{
			return this.m_Panel.width;
		}

		public float GetSizeY()
		{
			return this.m_Panel.height;
		}

		public void SetSize(float w, float h)
		{
			this.m_Panel.width = w;
			this.m_Panel.height = h;
		}

		public void SetScreenCenter()
		{
			this.SetLocation((GUICamera.width - this.GetSizeX()) / 2f, -(GUICamera.height - this.GetSizeY()) / 2f);
		}

		/// <summary>
		/// Centres the form and moves every layer but one back by the same offset, so that layer
		/// stays where it was.
		/// </summary>
		public void SetScreenCenterMoveLayerExcept(int layer)
		{
			Vector3 before = this.GetLocation();
			this.SetScreenCenter();
			Vector3 delta = before - this.GetLocation();
			for (int i = 0; i < this.m_Controls.Count; i++)
			{
				if (this.m_Controls[i].Layer == layer)
				{
					this.m_Controls[i].transform.localPosition += delta;
				}
			}
		}

		/// <summary>
		/// A screen point as a position on the UI plane, in front of this form.
		/// </summary>
		public Vector3 GetEffectUIPos(Vector2 screenPos)
		{
			Vector3 pos = GUICamera.ScreenToGUIPoint(screenPos);
			pos.z = this.GetLocationZ() - 1f;
			return pos;
		}

		/// <summary>
		/// A box in front of the whole screen that takes presses away from the forms behind.
		/// </summary>
		public void CreateFrontBoxCollider()
		{
			if (this.m_Panel.gameObject.GetComponent<BoxCollider>() == null)
			{
				BoxCollider box = this.m_Panel.gameObject.AddComponent<BoxCollider>();
				box.size = new Vector3(GUICamera.width, GUICamera.height, 0f);
			}
		}

		public void DeleteFrontBoxCollider()
		{
			BoxCollider box = this.m_Panel.gameObject.GetComponent<BoxCollider>();
			if (box != null)
			{
				Object.Destroy(box);
			}
		}

		public static Object Instantiate(Object original)
		{
			return Object.Instantiate(original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Object.Instantiate(original, position, rotation);
		}

		public static void Destroy(Object obj)
		{
			Object.Destroy(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			Object.DestroyImmediate(obj);
		}
	}
}
