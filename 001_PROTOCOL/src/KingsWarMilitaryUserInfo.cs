/*
 * Keeps one person's military entry: an ID, a unique byte, the user info packet, and the soldier
 * info packets added through AddSolInfo. The constructor flag is fixed for the object's lifetime
 * and decides whether each soldier's demigod fight power counts in both the leader choice and the
 * total.
 */
using System.Collections.Generic;

using PROTOCOL;

public class KingsWarMilitaryUserInfo
{
	public long							i64PersonID;
	public byte							ui8MilitaryUnique;
	public KINGSWAR_MILITARY_USERINFO	UserInfoData;
	public List<KINGSWAR_MILITARY_SOLINFO>	SolInfoData = new List<KINGSWAR_MILITARY_SOLINFO>();
	public bool							bOnDemiGodFightPower = false;


	public KingsWarMilitaryUserInfo( bool _bOnDemiGodFightPower )
	{
		i64PersonID				= 0;
		ui8MilitaryUnique		= 0;
		UserInfoData			= new global::PROTOCOL.KINGSWAR_MILITARY_USERINFO();

		bOnDemiGodFightPower	= _bOnDemiGodFightPower;
	}

	public void AddSolInfo( KINGSWAR_MILITARY_SOLINFO solInfo )
	{
		SolInfoData.Add( solInfo );
	}

	/// <summary>
	/// Returns null when no soldier was added. A later soldier replaces the leader only when its
	/// power is strictly greater, so on a tie the earlier one is kept. For example, with soldiers
	/// of 100+50 and 120+0, the first leads when the flag is on (150 beats 120) and the second
	/// leads when it is off.
	/// </summary>
	public KINGSWAR_MILITARY_SOLINFO GetLeaderSol()
	{
		KINGSWAR_MILITARY_SOLINFO leader = null;

		foreach( var item in SolInfoData )
		{
			if( leader == null )
			{
				leader = item;
			}
			else if( bOnDemiGodFightPower == true )
			{
				long leaderFightPower = ( leader.nFightPower + leader.i64DemiGodFightPower );
				long itemFightPower = ( item.nFightPower + item.i64DemiGodFightPower );

				if( leaderFightPower < itemFightPower )
				{
					leader = item;
				}
			}
			else if( leader.nFightPower < item.nFightPower )
			{
				leader = item;
			}
		}

		return leader;
	}

	/// <summary>
	/// Sums over every added soldier and returns 0 for an empty list.
	/// </summary>
	public long GetTotalFightPower()
	{
		long totalFightPower = 0;

		foreach( var item in SolInfoData )
		{
			if( bOnDemiGodFightPower == true )
			{
				totalFightPower += item.nFightPower + item.i64DemiGodFightPower;
			}
			else
			{
				totalFightPower += item.nFightPower;
			}
		}

		return totalFightPower;
	}
}
