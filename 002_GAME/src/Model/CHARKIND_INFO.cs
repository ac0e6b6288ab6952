using TsLibs;

/// <summary>
/// The main row of a char kind (table CHARKIND_INFO), keyed by its char code. Columns in order:
/// CHARCODE, CHARKIND, CHARTYPE, TEXTKEY, DESCKEY, PORTRAIT, BUNDLEPATH, WEAPONKEY, POSKEY, SCALE,
/// RUNSPEED, SoldierSpec1, SoldierSpec2, ATB (general), ATB_1, SEASON, LEGENDGRADE, SPECIALGRADE,
/// DEMIGODTYPE, IMMORTAL, MYTHSKILL, then BATTLESKILL unique/level pairs for the six skill slots.
/// </summary>
public class CHARKIND_INFO : CHARKIND_PART
{
	public enum eATB_IDX
	{
		ATB_GENERAL,
		ATB_IDX_1,
		ATB_IDX_MAX
	}

	public enum eATB
	{
		IDX048_KING = 48
	}

	// The CHARTYPE column: 0 the hero (the user's own char kind), 1 a soldier, 2 a monster, 3 an NPC.
	public enum eCHARTYPE
	{
		USER = 0,
		MONSTER = 2,
		NPC = 3
	}

	public const int MAX_BATTLESKILL = 6;

	public int CHARKIND;
	public int CHARTYPE;
	public string TEXTKEY = string.Empty;
	public string DESCKEY = string.Empty;
	public string PORTRAIT = string.Empty;
	public string BUNDLEPATH = string.Empty;
	public string WEAPONKEY = string.Empty;
	public string POSKEY = string.Empty;
	public int SCALE;
	public float RUNSPEED;
	public string SoldierSpec1 = string.Empty;
	public string SoldierSpec2 = string.Empty;
	public long[] ATB = new long[(int)eATB_IDX.ATB_IDX_MAX];
	public byte SEASON;
	public byte LEGENDGRADE;
	public byte SPECIALGRADE;
	public int DEMIGODTYPE;
	public byte IMMORTAL;
	public int MYTHSKILL;
	public int[] BATTLESKILL = new int[MAX_BATTLESKILL];
	public int[] BATTLESKILLLEVEL = new int[MAX_BATTLESKILL];

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.CHARCODE);
		row.GetColumn(i++, out this.CHARKIND);
		row.GetColumn(i++, out this.CHARTYPE);
		row.GetColumn(i++, out this.TEXTKEY);
		row.GetColumn(i++, out this.DESCKEY);
		row.GetColumn(i++, out this.PORTRAIT);
		row.GetColumn(i++, out this.BUNDLEPATH);
		row.GetColumn(i++, out this.WEAPONKEY);
		row.GetColumn(i++, out this.POSKEY);
		row.GetColumn(i++, out this.SCALE);
		row.GetColumn(i++, out this.RUNSPEED);
		row.GetColumn(i++, out this.SoldierSpec1);
		row.GetColumn(i++, out this.SoldierSpec2);
		for (int j = 0; j < (int)eATB_IDX.ATB_IDX_MAX; j++)
			row.GetColumn(i++, ref this.ATB[j]);
		row.GetColumn(i++, ref this.SEASON);
		row.GetColumn(i++, ref this.LEGENDGRADE);
		row.GetColumn(i++, ref this.SPECIALGRADE);
		row.GetColumn(i++, out this.DEMIGODTYPE);
		row.GetColumn(i++, ref this.IMMORTAL);
		row.GetColumn(i++, out this.MYTHSKILL);
		for (int j = 0; j < MAX_BATTLESKILL; j++)
		{
			row.GetColumn(i++, out this.BATTLESKILL[j]);
			row.GetColumn(i++, out this.BATTLESKILLLEVEL[j]);
		}
	}
}
