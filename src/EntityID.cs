/// <summary>
/// Kinds of entity that have a resource path (see EntityIDSubsets).
/// </summary>
public enum EntityID {
	Truck,
	Highway,
	OnRoadVehicle01,
	CoinPickup
}
