/// <summary>
/// What can be asked of a character's information object.
/// </summary>
public interface INrCharInfo
{
	string GetCharName();
	string GetTerrainMaterial();
	int Get_Char_ID();
	NrCharBase GetChar();
	NkBattleChar GetBattleChar();
	string GetWeapon();
}
