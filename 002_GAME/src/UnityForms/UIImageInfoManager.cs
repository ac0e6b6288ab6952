using System.Collections.Generic;

namespace UnityForms
{
	/// <summary>
	/// The UI's named images (atlas entries); each name gives one loader, made on first use.
	/// </summary>
	public class UIImageInfoManager
	{
		private Dictionary<string, UIBaseInfoLoader> m_Images = new Dictionary<string, UIBaseInfoLoader>();

		private UIImageInfoManager()
		{
		}

		public UIBaseInfoLoader FindUIImageDictionary(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			UIBaseInfoLoader loader;
			if (!this.m_Images.TryGetValue(name, out loader))
			{
				loader = new UIBaseInfoLoader();
				loader.StyleName = name;
				this.m_Images.Add(name, loader);
			}
			return loader;
		}

		/// <summary>
		/// Looks an image up by name into the given loader; false when no name is given.
		/// </summary>
		public bool FindUIImageDictionary(string name, ref UIBaseInfoLoader loader)
		{
			loader = this.FindUIImageDictionary(name);
			return loader != null;
		}
	}
}
