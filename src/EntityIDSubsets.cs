/*
 * Groups entity IDs by role and maps each ID to its Resources path.
 */
using UnityEngine;
using System.Collections.Generic;

public static class EntityIDSubsets
{
    public static readonly EntityID[] vehicleIDs = new EntityID[] { EntityID.Truck };
    public static readonly EntityID[] environmentIDs = new EntityID[] { EntityID.Highway };
    public static readonly EntityID[] obstacleIDs = new EntityID[] { EntityID.OnRoadVehicle01 };
    public static readonly EntityID[] pickupIDs = new EntityID[] { EntityID.CoinPickup };

    /// <summary>
    /// Paths come out in input order, with unmapped IDs left out.
    /// </summary>
    public static string[] GetResourcePaths(EntityID[] entityIDs)
    {
        List<string> paths = new List<string>();
        foreach (var item in entityIDs)
        {
            string path = GetResourcePath(item);
            // An unmapped ID yields an empty string, so it is skipped and the returned array can
            // be shorter than the input.
            if (path != string.Empty)
                paths.Add(path);
        }
        return paths.ToArray();
    }

    public static string GetResourcePath(EntityID entityID)
    {
        switch (entityID)
        {
            case EntityID.Truck:
                return "Vehicles/Truck";
            case EntityID.Highway:
                return "Environments/Highway";
            case EntityID.OnRoadVehicle01:
                return "Traffic/OnRoadVehicle01";
            case EntityID.CoinPickup:
                return "Pickups/CoinPickup";
            // Unmapped IDs log an error and return an empty string instead of throwing.
            default:
                Debug.LogError("Couldn't get resource path for " + entityID.ToString());
                return string.Empty;
        }
    }
}
