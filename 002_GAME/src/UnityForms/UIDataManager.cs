using System.Text;
using UnityEngine;

namespace UnityForms
{
	/// <summary>
	/// UI-wide settings and helpers: asset path parts, the attached-effect object name, sound muting.
	/// </summary>
	public class UIDataManager
	{
		public static string closeButtonName = "Button_Close";

		/// <summary>
		/// Suffix of the platform's asset bundles.
		/// </summary>
		public string AddFilePath = ".assetbundle";

		/// <summary>
		/// Folder the UI's own assets are loaded from.
		/// </summary>
		public string FilePath = "UI/";

		public string AttachEffectKeyName = "AttachEffect";

		/// <summary>
		/// A story-chat notice arrived and the lobby's icon should say so.
		/// </summary>
		public bool NoticeStoryChat;

		private UIDataManager()
		{
		}

		/// <summary>
		/// Frees the UI bundles loaded so far (their textures).
		/// </summary>
		public void DeleteBundle()
		{
			NrTSingleton<UIImageBundleManager>.Instance.DeleteTexture();
		}

		/// <summary>
		/// Loads the textures the main UI needs (the lobby background).
		/// </summary>
		public void LoadUITexture()
		{
			NrTSingleton<UIImageBundleManager>.Instance.RequestBundleImage("ui/uibutton/LobbyBG", null);
		}

		public static void MuteSound(bool mute)
		{
		}

		/// <summary>
		/// Low-memory devices use the 256-pixel textures.
		/// </summary>
		public static bool IsUse256Texture()
		{
			return SystemInfo.systemMemorySize < 1024;
		}

		public string GetString(params object[] parts)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < parts.Length; i++)
			{
				sb.Append(parts[i]);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Fits an attached effect object to the size of the control it hangs under.
		/// </summary>
		public void ResizeEffect(IUIObject control, GameObject effect)
		{
			AutoSpriteControlBase sprite = control as AutoSpriteControlBase;
			if (sprite == null || effect == null)
			{
				return;
			}
			effect.transform.localScale = new Vector3(sprite.width, sprite.height, 1f);
		}
	}
}
