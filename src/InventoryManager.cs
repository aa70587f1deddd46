using UnityEngine;

/// <summary>
/// One shared instance through Singleton; the protected constructor keeps other code from creating
/// its own with new.
/// </summary>
public class InventoryManager : Singleton<InventoryManager>
{
    public bool DisplayInventory;

	///Please make constructors of Singletons protected
	protected InventoryManager () {}
}
