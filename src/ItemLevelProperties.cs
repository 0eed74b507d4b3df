/*
 * Plain holder of five integer values, one per upgradable item, each freely readable and writable.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ItemLevelProperties
{
	public ItemLevelProperties ()
	{

	}

	public int Boost { get; set; }

	public int Magnet { get; set; }

	public int Mulfactor { get; set; }

	public int Hp { get; set; }

	public int DoubleShoot { get; set; }
}
