// Stand-in for the ad and pay SDK's account reporting (AdUnion.Miscellaneous.DRAccount): nothing is
// reported anywhere; the tags the game gives are written to the log.
using UnityEngine;

namespace AdUnion.Miscellaneous
{
    public static class DRAccount
    {
        public static void addTag(string tag, string subTag)
        {
            Debug.Log("[DRAccount] tag: " + tag + (string.IsNullOrEmpty(subTag) ? "" : ", sub tag: " + subTag));
        }
    }
}
