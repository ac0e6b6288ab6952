using System;

namespace PROTOCOL
{
	/// <summary>
	/// Server clock and second-count helpers. The server time arrives with GS_LOAD_CHAR_NFY; the
	/// current server time is that plus the local seconds passed since.
	/// </summary>
	public static class PublicMethod
	{
		private const long MINUTE = 60;
		private const long HOUR = 60 * MINUTE;
		private const long DAY = 24 * HOUR;
		private const long MONTH = 30 * DAY;
		private const long YEAR = 365 * DAY;

		public static long SERVERTIME = 0;
		public static float CLIENTTIME = 0f;
		public static long UTCDIFFTIME = 0;

		public static long GetCurTime()
		{
			return SERVERTIME + (long)(UnityEngine.Time.realtimeSinceStartup - CLIENTTIME);
		}

		public static long GetDiffSecond(long time)
		{
			return GetCurTime() - time;
		}

		/// <summary>
		/// Server seconds as the server's local date (UTC moved by the server's UTC offset).
		/// </summary>
		public static DateTime GetDueDate(long time)
		{
			return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Unspecified).AddSeconds(time + UTCDIFFTIME);
		}

		/// <summary>
		/// Seconds as hours:minutes:seconds, e.g. 3725 gives "01:02:05".
		/// </summary>
		public static string ConvertTime(long sec)
		{
			return string.Format("{0:00}:{1:00}:{2:00}", sec / HOUR, sec % HOUR / MINUTE, sec % MINUTE);
		}

		// Parts of a span: years of 365 days, then months of 30 days, days, hours and minutes left.
		public static long GetYearFromSec(long sec)
		{
			return sec / YEAR;
		}

		public static long GetMonthFromSec(long sec)
		{
			return sec % YEAR / MONTH;
		}

		public static long GetDayFromSec(long sec)
		{
			return sec % YEAR % MONTH / DAY;
		}

		public static long GetHourFromSec(long sec)
		{
			return sec % DAY / HOUR;
		}

		public static long GetMinuteFromSec(long sec)
		{
			return sec % HOUR / MINUTE;
		}

		public static long GetTotalDayFromSec(long sec)
		{
			return sec / DAY;
		}
	}
}
