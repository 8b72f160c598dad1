// Stand-in for the outside entitlement service (IDEEExternalServices): entitlements by asset ID,
// held in memory.
namespace Torritix.Stubs
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using Torritix.CDA.Entitlement.Contracts;
    using Torritix.CDA.Entitlement.Contracts.Enums;
    using Torritix.CDA.Entitlement.Contracts.Models;

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class EntitlementService : IDEEExternalServices
    {
        private readonly Dictionary<string, List<EntitlementDTO>> entitlementsByAsset =
            new Dictionary<string, List<EntitlementDTO>>();

        public void Add(string assetId, params EntitlementDTO[] entitlements)
        {
            List<EntitlementDTO> list;
            if (!entitlementsByAsset.TryGetValue(assetId, out list))
            {
                list = entitlementsByAsset[assetId] = new List<EntitlementDTO>();
            }

            list.AddRange(entitlements);
        }

        public EntitlementDTO Find(string assetId, int entitlementId)
        {
            List<EntitlementDTO> list;
            return entitlementsByAsset.TryGetValue(assetId, out list) ? list.Find(e => e.ID == entitlementId) : null;
        }

        public List<EntitlementDTO> GetEntitlements(string AssetID)
        {
            List<EntitlementDTO> list;
            return entitlementsByAsset.TryGetValue(AssetID, out list) ? list : new List<EntitlementDTO>();
        }

        public EnumRequestStatus RequestDownload(string AssetID, int EntitlementID)
        {
            if (!entitlementsByAsset.ContainsKey(AssetID))
            {
                return EnumRequestStatus.AssetIDNotFound;
            }

            var entitlement = Find(AssetID, EntitlementID);
            if (entitlement == null)
            {
                return EnumRequestStatus.PackageNotFound;
            }

            if (entitlement.AvailableDownloadCount <= 0)
            {
                return EnumRequestStatus.MaxDownloadReached;
            }

            entitlement.AvailableDownloadCount--;
            return EnumRequestStatus.Success;
        }

        public bool UpdateDownloadStatus(string AssetID, int EntitlementID, EnumDownloadStatus status)
        {
            var entitlement = Find(AssetID, EntitlementID);
            if (entitlement == null)
            {
                return false;
            }

            entitlement.DownloadStatus = status;
            return true;
        }

        public string FIM_Ping()
        {
            return string.Format("alive at {0:u}, holding {1} assets", DateTime.UtcNow, entitlementsByAsset.Count);
        }
    }
}
