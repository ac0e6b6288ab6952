/*
 * Static helpers that check a value for null or for a given type and, when the check fails, log an
 * error naming the calling method and its source file. GetObject runs both checks in turn and
 * returns the cast value, or default(T) when either check fails.
 */
using UnityEngine;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

public class AvaliableManager {

	private static StackTrace m_StackTrace = null;

	#region nullptr
	public static bool IsNullptr<T>(T Obj)
	{
		if(Obj == null)
		{
			Print("Nullptr");
			return true;
		}

		return false;
	}
	#endregion nullptr

	#region Type
	// 타입 비교
	public static bool IsSameType<T>(object Obj)
	{
		if(Obj is T)
		{
			return true;
		}

		Print("Type not Same");
		return false;
	}

	// 형 변환 후 값 반환
	public static T GetObject<T>(object Obj)
	{
		if(IsNullptr(Obj) == true)
			return default(T);

		if(IsSameType<T>(Obj) == true)
		{
			return (T)Obj;
		}

		return default(T);
	}
	#endregion Type

	// 에러 출력
	private static void Print(string strErrorType)
    {
		m_StackTrace = new StackTrace(true);

		if(m_StackTrace == null)
			return;

		// Frame 0 is Print and frame 1 is the check that called it (IsNullptr or IsSameType), so
		// frame 2 is the method that ran the check.
		StackFrame CallStack = m_StackTrace.GetFrame(2);
		if(CallStack == null)
			return;

		string FunctionName = CallStack.GetMethod().Name;
		string FilePath = CallStack.GetFileName();

		UnityEngine.Debug.LogError(FilePath + " - " + FunctionName + "() : " + strErrorType);
	}
}
