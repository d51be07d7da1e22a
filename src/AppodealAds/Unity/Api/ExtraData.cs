/*
 * Exposes one public, mutable static string key and a parameterless constructor that does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace AppodealAds.Unity.Api {
    public class ExtraData {

        public ExtraData() {
        }

        /// <summary>
        /// AppsFlyer ID key
        /// </summary>
        public static string APPSFLYER_ID = "appsflyer_id";

    }
}
