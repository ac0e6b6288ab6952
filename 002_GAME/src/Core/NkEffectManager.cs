using System.Collections.Generic;
using UnityEngine;

/// <summary>One effect shown in the scene: its object, name and how long it lives.</summary>
public class NkEffectUnit
{
	public delegate void CompleteCallBack();

	public string EffectName = string.Empty;
	// Seconds the effect lives; infinity keeps it until it is deleted.
	public float LifeTime;

	private readonly uint m_uiEffectID;
	private readonly GameObject m_goEffect;
	private readonly float m_fStartTime;
	private readonly CompleteCallBack m_kCompleteCallBack;

	public NkEffectUnit(uint uiEffectID, GameObject goEffect, CompleteCallBack kCompleteCallBack)
	{
		m_uiEffectID = uiEffectID;
		m_goEffect = goEffect;
		m_kCompleteCallBack = kCompleteCallBack;
		m_fStartTime = Time.time;
	}

	public uint EffectID
	{
		get { return m_uiEffectID; }
	}

	public bool IsExpired
	{
		get { return Time.time - m_fStartTime >= LifeTime; }
	}

	/// <summary>Turns the effect to the given horizontal angle (degrees).</summary>
	public void SetRotate(int iHorizon)
	{
		if (m_goEffect != null)
		{
			m_goEffect.transform.rotation = Quaternion.Euler(0f, iHorizon, 0f);
		}
	}

	public void Complete()
	{
		if (m_goEffect != null)
		{
			Object.Destroy(m_goEffect);
		}
		if (m_kCompleteCallBack != null)
		{
			m_kCompleteCallBack();
		}
	}
}

/// <summary>
/// The effects shown in the scene, by id (0: none made). Each is the effect's asset placed on its
/// target; it ends after its lifetime, with its complete callback.
/// </summary>
public class NkEffectManager : NrTSingleton<NkEffectManager>
{
	private class Reservation
	{
		public string strName;
		public float fLifeTime;
		public int iHorizon;
	}

	// Set while memory is short: no new effects are made.
	public bool DontMakeEffect;

	private uint m_uiLastID;
	private readonly Dictionary<uint, NkEffectUnit> m_kUnits = new Dictionary<uint, NkEffectUnit>();
	private readonly Dictionary<uint, Reservation> m_kReservations = new Dictionary<uint, Reservation>();

	private NkEffectManager()
	{
		NrTSingleton<NrUpdateProcessor>.Instance.AddUpdate(Update);
	}

	public static TsBundle.WWWItem CreateWItem(string strEffectCode)
	{
		return TsBundle.Holder.TryGetOrCreateBundle("Effect/" + strEffectCode + TsBundle.Option.extAsset, NkBundleCallBack.EffectBundleStackName);
	}

	public uint AddEffect(string strEffectCode, Vector3 vPosition)
	{
		return AddEffect(strEffectCode, null, vPosition, null);
	}

	public uint AddEffect(string strEffectCode, NrCharBase kChar)
	{
		return AddEffect(strEffectCode, kChar == null ? null : kChar.GetCharObject(), Vector3.zero, null);
	}

	// A battle character keeps no scene object of its own, so its effect stands at the battle's origin.
	public uint AddEffect(string strEffectCode, NkBattleChar kChar)
	{
		return AddEffect(strEffectCode, null, Vector3.zero, null);
	}

	public uint AddEffect(string strEffectCode, GameObject goTarget, NkEffectUnit.CompleteCallBack kCallBack, object kParam)
	{
		return AddEffect(strEffectCode, goTarget, Vector3.zero, kCallBack);
	}

	private uint AddEffect(string strEffectCode, GameObject goTarget, Vector3 vPosition, NkEffectUnit.CompleteCallBack kCallBack)
	{
		if (DontMakeEffect || string.IsNullOrEmpty(strEffectCode))
		{
			return 0u;
		}
		// The id is given now; the unit is made when the effect's bundle has loaded (a reservation waits for it).
		uint uiID = ++m_uiLastID;
		TsBundle.WWWItem kItem = CreateWItem(strEffectCode);
		kItem.SetItemType(TsBundle.ItemType.EFFECT);
		kItem.SetCallback(delegate(TsBundle.WWWItem wItem, object obj)
		{
			GameObject goPrefab = wItem.mainAsset as GameObject;
			if (goPrefab == null)
			{
				return;
			}
			GameObject goEffect = (GameObject)Object.Instantiate(goPrefab);
			goEffect.name = strEffectCode;
			if (goTarget != null)
			{
				goEffect.transform.parent = goTarget.transform;
				goEffect.transform.localPosition = Vector3.zero;
			}
			else
			{
				goEffect.transform.position = vPosition;
			}
			NkEffectUnit kUnit = new NkEffectUnit(uiID, goEffect, kCallBack);
			kUnit.EffectName = strEffectCode;
			m_kUnits.Add(uiID, kUnit);
		}, null);
		TsImmortal.bundleService.RequestDownloadCoroutine(kItem, TsBundle.DownGroup.RUNTIME, false);
		return uiID;
	}

	public NkEffectUnit GetEffectUnit(uint uiEffectID)
	{
		NkEffectUnit kUnit;
		return m_kUnits.TryGetValue(uiEffectID, out kUnit) ? kUnit : null;
	}

	/// <summary>Name, lifetime and turn for an effect whose unit is not made yet; given to it once it is.</summary>
	public void SetReservationEffectData(uint uiEffectID, string strName, float fLifeTime, int iHorizon)
	{
		Reservation kReservation = new Reservation();
		kReservation.strName = strName;
		kReservation.fLifeTime = fLifeTime;
		kReservation.iHorizon = iHorizon;
		m_kReservations[uiEffectID] = kReservation;
	}

	public void DeleteEffectFromName(string strName)
	{
		foreach (NkEffectUnit kUnit in new List<NkEffectUnit>(m_kUnits.Values))
		{
			if (kUnit.EffectName == strName)
			{
				m_kUnits.Remove(kUnit.EffectID);
				kUnit.Complete();
			}
		}
	}

	private void Update()
	{
		foreach (KeyValuePair<uint, Reservation> kPair in new List<KeyValuePair<uint, Reservation>>(m_kReservations))
		{
			NkEffectUnit kUnit = GetEffectUnit(kPair.Key);
			if (kUnit != null)
			{
				kUnit.EffectName = kPair.Value.strName;
				kUnit.LifeTime = kPair.Value.fLifeTime;
				kUnit.SetRotate(kPair.Value.iHorizon);
				m_kReservations.Remove(kPair.Key);
			}
		}
		foreach (NkEffectUnit kUnit in new List<NkEffectUnit>(m_kUnits.Values))
		{
			if (kUnit.IsExpired)
			{
				m_kUnits.Remove(kUnit.EffectID);
				kUnit.Complete();
			}
		}
	}
}
