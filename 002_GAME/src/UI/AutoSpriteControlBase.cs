/*
 * Keeps a control's state in plain fields and sends the setters through the properties. SetText
 * goes through the virtual Text, and Hide goes through Visible, which also switches the GameObject
 * on or off. The texture setters only record a key string, which is never null; DescribeText falls
 * back to that key when the text is empty. Delegates are held as multicast chains: Add combines,
 * Set replaces and Remove strips. OnClick calls the mouse-down chain before the value-changed
 * chain. The position helpers read and write transform.localPosition.
 */
using UnityEngine;
using UnityForms;

/// <summary>
/// Base of every control a form layout holds: its text, visibility, enabled state, attached data,
/// place on the form and the delegates a click or an effect reaches.
/// </summary>
public class AutoSpriteControlBase : SpriteRoot, IUIObject
{
	public object data;

	public bool controlIsEnabled = true;

	public int Layer;

	public bool EffectAni;

	public bool autoResize;

	protected string m_strText = string.Empty;

	protected bool m_bVisible = true;

	protected string m_strTextureKey = string.Empty;

	protected EZValueChangedDelegate changeDelegate;

	protected EZValueChangedDelegate mouseDownDelegate;

	protected EZEffectLoadDelegate effectLoadDelegate;

	protected EZGameObjectDelegate gameObjectDelegate;

	public object Data
	{
		get
		{
			return this.data;
		}
		set
		{
			this.data = value;
		}
	}

	public virtual string Text
	{
		get
		{
			return this.m_strText;
		}
		set
		{
			// A null value is stored as empty, so the Length check in DescribeText never meets
			// null.
			this.m_strText = (value == null) ? string.Empty : value;
		}
	}

	public virtual bool Visible
	{
		get
		{
			return this.m_bVisible;
		}
		set
		{
			// The flag and the GameObject's active state change together, so a hidden control is
			// both inactive and refused by OnClick.
			this.m_bVisible = value;
			base.gameObject.SetActive(value);
		}
	}

	/// <summary>
	/// The value-changed delegate under the name buttons use for it.
	/// </summary>
	public EZValueChangedDelegate Click
	{
		get
		{
			return this.changeDelegate;
		}
		set
		{
			this.changeDelegate = value;
		}
	}

	public virtual void SetText(string text)
	{
		// Going through the virtual Text means a subclass that overrides Text also handles SetText
		// calls.
		this.Text = text;
	}

	public void Hide(bool bHide)
	{
		this.Visible = !bHide;
	}

	public void SetEnabled(bool bEnable)
	{
		this.controlIsEnabled = bEnable;
	}

	public void SetTextureKey(string key)
	{
		// A null key becomes empty, as Text does.
		this.m_strTextureKey = (key == null) ? string.Empty : key;
	}

	public void SetTexture(string key)
	{
		this.SetTextureKey(key);
	}

	public void SetTexture(UIBaseInfoLoader loader)
	{
		// The loader's StyleName becomes the key, and a null loader clears it.
		this.SetTextureKey((loader == null) ? string.Empty : loader.StyleName);
	}

	public virtual void SetTexture(Texture tex)
	{
		this.SetTextureKey((tex == null) ? string.Empty : tex.name);
	}

	public void AddValueChangedDelegate(EZValueChangedDelegate del)
	{
		// Combining with a null chain returns del alone, so the first add works on an empty field.
		// Adding the same delegate twice makes it run twice per click.
		this.changeDelegate = (EZValueChangedDelegate)System.Delegate.Combine(this.changeDelegate, del);
	}

	public void SetValueChangedDelegate(EZValueChangedDelegate del)
	{
		this.changeDelegate = del;
	}

	public void RemoveValueChangedDelegate(EZValueChangedDelegate del)
	{
		// When the last handler is removed the field goes back to null, which the null checks in
		// OnClick expect.
		this.changeDelegate = (EZValueChangedDelegate)System.Delegate.Remove(this.changeDelegate, del);
	}

	public void AddMouseDownDelegate(EZValueChangedDelegate del)
	{
		this.mouseDownDelegate = (EZValueChangedDelegate)System.Delegate.Combine(this.mouseDownDelegate, del);
	}

	public void SetMouseDownDelegate(EZValueChangedDelegate del)
	{
		// This replaces the whole mouse-down chain and drops any handlers added before.
		this.mouseDownDelegate = del;
	}

	public void RemoveMouseDownDelegate(EZValueChangedDelegate del)
	{
		this.mouseDownDelegate = (EZValueChangedDelegate)System.Delegate.Remove(this.mouseDownDelegate, del);
	}

	public void AddEffectLoadDelegate(EZEffectLoadDelegate del)
	{
		this.effectLoadDelegate = (EZEffectLoadDelegate)System.Delegate.Combine(this.effectLoadDelegate, del);
	}

	public void AddGameObjectDelegate(EZGameObjectDelegate del)
	{
		this.gameObjectDelegate = (EZGameObjectDelegate)System.Delegate.Combine(this.gameObjectDelegate, del);
	}

	/// <summary>
	/// An effect object was attached under the control: the delegates set for it are told.
	/// </summary>
	public void OnEffectLoaded(string effectKey, GameObject effect, object param)
	{
		// Each chain is checked on its own. The effect-load chain gets the key, this control, the
		// effect and param; the game-object chain gets only the control and the effect.
		if (this.effectLoadDelegate != null)
		{
			this.effectLoadDelegate(effectKey, this, effect, param);
		}
		if (this.gameObjectDelegate != null)
		{
			this.gameObjectDelegate(this, effect);
		}
	}

	/// <summary>
	/// A press on the control: hidden or disabled controls take none. Returns whether it was taken.
	/// </summary>
	public virtual bool OnClick()
	{
		// SetEnabled only changes this flag, so a disabled control stays drawn but OnClick returns
		// false and calls no delegate.
		if (!this.m_bVisible || !this.controlIsEnabled)
		{
			return false;
		}
		if (this.mouseDownDelegate != null)
		{
			this.mouseDownDelegate(this);
		}
		if (this.changeDelegate != null)
		{
			this.changeDelegate(this);
		}
		return true;
	}

	/// <summary>
	/// Text shown for the control when the host lists the screen.
	/// </summary>
	public virtual string DescribeText()
	{
		// For example, with Text empty and texture key "btn" this returns "btn"; when both are
		// empty it returns empty.
		if (this.m_strText.Length > 0)
		{
			return this.m_strText;
		}
		return this.m_strTextureKey;
	}

	public Vector3 GetLocation()
	{
		return base.transform.localPosition;
	}

	public float GetLocationX()
	{
		return base.transform.localPosition.x;
	}

	public float GetLocationY()
	{
		return base.transform.localPosition.y;
	}

	public void SetLocation(float x, float y)
	{
		// The current z is kept: a control at (1,2,5) given SetLocation(3,4) ends at (3,4,5).
		this.SetLocation(x, y, base.transform.localPosition.z);
	}

	public void SetLocation(float x, float y, float z)
	{
		base.transform.localPosition = new Vector3(x, y, z);
	}

	public void SetLocationX(float x)
	{
		// localPosition returns a copy of a struct, so changing pos.x alone would not move the
		// control; the assignment below writes it back.
		Vector3 pos = base.transform.localPosition;
		pos.x = x;
		base.transform.localPosition = pos;
	}

	public void SetLocationY(float y)
	{
		Vector3 pos = base.transform.localPosition;
		pos.y = y;
		base.transform.localPosition = pos;
	}

	public void SetLocationZ(float z)
	{
		Vector3 pos = base.transform.localPosition;
		pos.z = z;
		base.transform.localPosition = pos;
	}
}
