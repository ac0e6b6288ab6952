/*
 * Event hero stats: attack and hp, with kind and grade in the info struct.
 */
namespace GAME
{
	public class EVENT_HERODATA
	{
		public int i32Attack;
		public int i32Hp;
	}

	public struct EVENT_HEROINFO
	{
		public int i32CharKind;
		public byte i8Grade;
		public int i32Attack;
		public int i32Hp;
	}
}
