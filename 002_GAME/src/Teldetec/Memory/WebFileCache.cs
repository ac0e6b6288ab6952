using System.Collections.Generic;
using UnityEngine;

namespace Teldetec.Memory
{
	public delegate void ReqWebImageCallback(Texture2D kTexture, object kParam);

	/// <summary>
	/// Images fetched from web addresses, kept by address. There is no web here: a fetch completes at
	/// once with a blank texture named after the address.
	/// </summary>
	public static class WebFileCache
	{
		private static readonly Dictionary<string, Texture2D> s_kImages = new Dictionary<string, Texture2D>();

		public static void RequestImageWebFile(string strURL, ReqWebImageCallback kCallback, object kParam)
		{
			Texture2D kTexture;
			if (!s_kImages.TryGetValue(strURL, out kTexture))
			{
				kTexture = new Texture2D(1, 1);
				kTexture.name = strURL;
				s_kImages.Add(strURL, kTexture);
			}
			if (kCallback != null)
			{
				kCallback(kTexture, kParam);
			}
		}

		public static void RequestRGBAImageWebFile(string strURL, ReqWebImageCallback kCallback, object kParam)
		{
			RequestImageWebFile(strURL, kCallback, kParam);
		}

		/// <summary>Forgets the image, so the next request fetches it again.</summary>
		public static void RemoveEventItem(string strURL)
		{
			s_kImages.Remove(strURL);
		}
	}
}
