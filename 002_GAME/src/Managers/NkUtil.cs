using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Small helpers shared by the screens: finding and switching child objects of effects, layers,
/// line widths, fight-power text, and the encodings the login packets use.
/// </summary>
public static class NkUtil
{
	/// <summary>Text colour key of a fight power that includes a demigod's.</summary>
	private const string DEMIGOD_FIGHTPOWER_COLOR = "1107";

	/// <summary>
	/// The first descendant with the name (depth first); else what the parent's own lookup gives
	/// (blank art answers with a blank child), or null.
	/// </summary>
	public static Transform GetChild(Transform kParent, string strName)
	{
		if (kParent == null)
		{
			return null;
		}
		Transform kFound = FindDescendant(kParent, strName);
		return (kFound != null) ? kFound : kParent.Find(strName);
	}

	private static Transform FindDescendant(Transform kParent, string strName)
	{
		foreach (Transform kChild in kParent)
		{
			if (kChild.name == strName)
			{
				return kChild;
			}
			Transform kFound = FindDescendant(kChild, strName);
			if (kFound != null)
			{
				return kFound;
			}
		}
		return null;
	}

	public static void SetAllChildLayer(GameObject go, int iLayer)
	{
		if (go == null)
		{
			return;
		}
		go.layer = iLayer;
		foreach (Transform kChild in go.transform)
		{
			SetAllChildLayer(kChild.gameObject, iLayer);
		}
	}

	/// <summary>Shows or hides an effect with everything under it.</summary>
	public static void SetShowEffect(Transform kRoot, bool bShow)
	{
		if (kRoot == null)
		{
			return;
		}
		kRoot.gameObject.SetActive(bShow);
		foreach (Transform kChild in kRoot)
		{
			SetShowEffect(kChild, bShow);
		}
	}

	public static void SetFindChildActive(GameObject go, string strName, bool bActive)
	{
		if (go == null)
		{
			return;
		}
		Transform kChild = GetChild(go.transform, strName);
		if (kChild != null)
		{
			kChild.gameObject.SetActive(bActive);
		}
	}

	/// <summary>Scales the widths of every line (bow strings, trails) under the character.</summary>
	public static void SetRineRendererSize(GameObject go, float fStartWidth, float fEndWidth, float fScale)
	{
		if (go == null)
		{
			return;
		}
		foreach (LineRenderer kLine in go.GetComponentsInChildren<LineRenderer>(true))
		{
			kLine.SetWidth(fStartWidth * fScale, fEndWidth * fScale);
		}
	}

	/// <summary>
	/// Loaded bundles bring their materials with a shader reference of their own; it is looked up
	/// again by name so the running player's shader is used.
	/// </summary>
	public static void SetShader(GameObject go)
	{
		if (go == null)
		{
			return;
		}
		foreach (Renderer kRenderer in go.GetComponentsInChildren<Renderer>(true))
		{
			foreach (Material kMaterial in kRenderer.sharedMaterials)
			{
				if (kMaterial != null && kMaterial.shader != null)
				{
					Shader kShader = Shader.Find(kMaterial.shader.name);
					if (kShader != null)
					{
						kMaterial.shader = kShader;
					}
				}
			}
		}
	}

	/// <summary>
	/// A scene loaded on top of the game brings its own audio listener; only one may listen, so
	/// the scene's are switched off (or destroyed).
	/// </summary>
	public static void RemoveAudioListener(GameObject go, bool bDestroy)
	{
		if (go == null)
		{
			return;
		}
		foreach (AudioListener kListener in go.GetComponentsInChildren<AudioListener>(true))
		{
			if (bDestroy)
			{
				UnityEngine.Object.Destroy(kListener);
			}
			else
			{
				kListener.enabled = false;
			}
		}
	}

	/// <summary>Fight power with thousands separators; a power that includes a demigod's is coloured.</summary>
	public static string GetFightPowerToString(long i64FightPower, bool bDemiGod)
	{
		string strPower = ANNUALIZED.Convert(i64FightPower);
		if (bDemiGod)
		{
			return NrTSingleton<CTextParser>.Instance.GetTextColor(DEMIGOD_FIGHTPOWER_COLOR) + strPower;
		}
		return strPower;
	}

	/// <summary>Icon of a weapon type (frame behind the fight power of a line-up slot).</summary>
	public static string GetTextureKeyFromWeaponType(int iWeaponType)
	{
		return string.Format("Win_I_Weapon{0:00}", iWeaponType);
	}

	public static string ConvertStrToByteBase64(string strText)
	{
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(strText ?? string.Empty));
	}

	/// <summary>The password travels only as its SHA-1 digest, Base64-encoded into the packet's field.</summary>
	public static void SetSHA1Hash(string strPassword, ref char[] szHash)
	{
		byte[] arDigest;
		using (SHA1 kSha1 = SHA1.Create())
		{
			arDigest = kSha1.ComputeHash(Encoding.UTF8.GetBytes(strPassword ?? string.Empty));
		}
		TKString.StringChar(Convert.ToBase64String(arDigest), ref szHash);
	}
}
