/*
 * Settable record describing the running game instance, serialized as JSON for the body of both
 * promo and click requests.
 */
using UnityEngine;

namespace CrossPromo
{
    public class InstanceInfo
    {
        public string Version { get; set; }
        public string ProjectId { get; set; }
        public string ProjectVersion { get; set; }
        public SystemLanguage Language { get; set; }
        public GamePlatform Platform { get; set; }
        public int PromoId { get; set; }
    }
}
