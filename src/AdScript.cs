using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The ad between the battle and the upgrades. It sits beside UpgradeMenuScript and starts after
/// it, so the panels are already hidden when AdFinished shows one.
/// </summary>
public class AdScript : MonoBehaviour {

    void Start() {
        if(Advertisement.IsReady())
            Advertisement.Show(new ShowOptions { resultCallback = AdResult });
        else
            GetComponent<UpgradeMenuScript>().AdFinished(false, 0);
    }

    /// <summary>
    /// A finished ad pays the round's bonus once more; a skipped or failed one pays nothing.
    /// </summary>
    void AdResult(ShowResult Result) {
        if(Result == ShowResult.Finished) {
            GameManagerScript.TotalXp += GameManagerScript.TotalRoundXp;
            GetComponent<UpgradeMenuScript>().AdFinished(true, GameManagerScript.TotalRoundXp);
        }
        else
            GetComponent<UpgradeMenuScript>().AdFinished(false, 0);
    }
}
