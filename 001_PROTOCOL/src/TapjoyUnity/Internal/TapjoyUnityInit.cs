using UnityEngine;
using TapjoyUnity;
using TapjoyUnity.Internal;

/// <summary>
/// Tapjoy 설치 코드 별도로 호출
/// </summary>
namespace TapjoyUnity.Internal
{
	public sealed class TapjoyUnityInit : MonoBehaviour
	{
		/// <summary>
		/// 중복으로 설치 코드가 호출되지 않도록 체크
		/// </summary>
		static bool initialized = false;

		void Awake()
		{
			// init 이 호출 되었는지 확인
			// 기존에 Tapjoy 코드는 Unity Ads 와 함께 사용하도록 설계되어 있어 두번 이상 호출되는 현상이 발생되어 문제 발생
			if( initialized)
				return;
			
			// The flag is static, so only the first instance in the process reports the install.
			initialized = true;
			ApiBindingAndroid.Install ();
		}
	}
}
