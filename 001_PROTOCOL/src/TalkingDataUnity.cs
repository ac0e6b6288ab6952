using UnityEngine;
using NLibCs;

public class TalkingDataUnity : MonoBehaviour
{
	/// <summary>
	/// 중복으로 이벤트 받지 않도록 체크
	/// </summary>
	static bool initialized = false;

	void Awake()
	{
		// 여러번 받지 않도록 체크
		if( initialized)
			return;
		
		// Set before reading the file, so a failed load still blocks later instances and analytics
		// is never started this run.
		initialized = true;

		// 채널 코드 저장
		string channelId = string.Empty;

		// 채널 코드는 별도로 관리 txt 파일에 저장이 된다.
		// 이 파일을 읽어 들여 채널 코드를 확인한다.
		string filePath = "Common/ServiceSettings/ServiceInfo";
		
		// Unity 에서 로드한 파일
		TextAsset textFile = ( TextAsset)Resources.Load( filePath) as TextAsset;
		if( textFile != null)
		{
			NDataReader fileReader = new NDataReader();
			if( false == fileReader.LoadFrom( textFile.text))
			{
				TsLog.LogError( "파일 로드에 실패 하였습니다. \n{0}", textFile.text);
				return;
			}

			// 첫줄 부터 읽기
			fileReader.FirstLine();
			while( false == fileReader.IsEOF())
			{
				// 첫번째 컬럼 가지고 오기
				string tempValue = fileReader.GetCurrentRow().GetColumn( 0);
				
				// 비어 있는 줄이면 건너 뛴다.
				if( tempValue.Length == 0)
				{
					fileReader.NextLine();
					continue;
				}
				
				// 토큰 분리
				string[] _tokens = tempValue.Split( '=');
				
				// ignore case
				if( _tokens[ 0].Trim().ToLower().Equals( "servicecode"))
				{
					// A later servicecode line overwrites an earlier one; the value is kept
					// untrimmed.
					channelId = _tokens[ 1];
					Debug.Log( "channelId : " + channelId);
				}

				fileReader.NextLine ();
			}
		}

		//GalraRex_Test용
		if ( channelId.Equals(SERVICE.eSERVICE_AREA.GALRAREX_TEST.ToString()) )
		{
			channelId = "IOS_KORKAKAO";
		}
		else
		{
			if(channelId.Contains("SERVICE_ANDROID_") )
			{
				// Strips the Android prefix, e.g. SERVICE_ANDROID_ABC becomes ABC.
				channelId = channelId.Replace ("SERVICE_ANDROID_", "");
			}
		}

		TalkingDataGA.OnStart ("YOUR_TALKINGDATA_APP_ID", channelId);
	}

}
