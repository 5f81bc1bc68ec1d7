/*
 * Shared game data: each property returns InstancePool's single Inventory or PlayerInfo, made with
 * its field defaults at first use.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Constants;
using ObreDor;

public static class DataModel {
	public static Inventory Inventory {
		get { return InstancePool.Get<Inventory>(); }
	}

	public static PlayerInfo PlayerInfo {
		get { return InstancePool.Get<PlayerInfo>(); }
	}
}

public class Inventory {
	public string CurrentCar = "Default";
}

public class PlayerInfo {
	public ObscuredInt Gold = Default.GOLD;
}
