/// <summary>
/// What a soldier list cell shows for one soldier.
/// </summary>
public class NkListSolInfo
{
	public int SolCharKind;
	public int SolGrade;
	public int SolLevel;
	public int ExPlusGrade;
	public string SolCostumePortraitPath = string.Empty;
	public long FightPower;
	public long DemiGodFightPower;
	public bool SolInjuryStatus;
	public bool ShowLevel;
	public bool ShowGrade;
	public bool ShowCombat;
	public bool ShowCombatDemigod;
	public byte ui8WeaponType;
}
