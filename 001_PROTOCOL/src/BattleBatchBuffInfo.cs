/*
 * Holds one buff group's summed damage, weapon-active and critical-damage values, its longest
 * duration, and its display name, text and icon. IsEmpty is true when the three sums total zero or
 * less.
 */
using UnityEngine;

public class BattleBatchBuffInfo
{
    public int		i32Turn;
    public int		i32Damage;
    public int		i32WeaponActive;
    public int		i32CriticalDamage;
    public string	strBuffName     = string.Empty;
    public string	strBuffContent  = string.Empty;
    public UIBaseInfoLoader	BuffIcon;
    
    public BattleBatchBuffInfo()
    {
    }
    public bool IsEmpty()
    {
        int i32Temp = i32Damage + i32WeaponActive + i32CriticalDamage;
        if (0 < i32Temp)
            return false;
        return true;
    }
};
