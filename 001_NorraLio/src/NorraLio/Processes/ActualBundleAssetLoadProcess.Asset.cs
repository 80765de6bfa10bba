using UnityEngine;

namespace NorraLio.Processes {

    public partial class ActualBundleAssetLoadProcess {

        /// <summary>
        /// The asset the bundle request loaded, as T; null until the load is done or when it is no T.
        /// </summary>
        public override T GetAsset<T>() {
            AssetBundleRequest request = mOperation as AssetBundleRequest;
            return request == null ? null : request.asset as T;
        }
    }
}
