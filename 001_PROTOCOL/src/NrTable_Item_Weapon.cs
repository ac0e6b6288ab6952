/*
 * Table built on CDefinePath.s_strItemWeaponURL; parsing returns the base helper's result for the
 * reader, typed as ITEM_WEAPON.
 */
using TsLibs;
using UnityEngine;

public class NrTable_Item_Weapon : NrTableBase
{
    public NrTable_Item_Weapon() : base(CDefinePath.s_strItemWeaponURL)
    {
    }

    public override bool ParseDataFromNDT(TsDataReader dr)
    {
        return ParseDataFromNDT_ForHelper<ITEM_WEAPON>(dr);
    }

}
