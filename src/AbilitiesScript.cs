using UnityEngine;

/// <summary>
/// The effects of the Oil and Volley abilities. GameSceneScript on the same Canvas runs their
/// cooldowns and calls these once a press is accepted.
/// </summary>
public class AbilitiesScript : MonoBehaviour {
    public GameObject OilPot, ArrowPrefab;

    /// <summary>
    /// Starts the oil's burn cycle in OilScript. Enemies inside the burning oil take its damage
    /// through their own OnTriggerStay2D.
    /// </summary>
    public void Oil() {
        OilPot.GetComponent<OilScript>().Active = true;
    }

    /// <summary>
    /// Drops one arrow from 10 units above each enemy still alive, falling at 20 units per second.
    /// The arrow is marked as a volley arrow, so a kill by it counts Volley in the round's variety.
    /// </summary>
    public void Volley() {
        foreach(GameObject Enemy in GameObject.FindGameObjectsWithTag("Enemy")) {
            float Health = Enemy.GetComponent<Enemy1Script>() ? Enemy.GetComponent<Enemy1Script>().Health
                : Enemy.GetComponent<Enemy2Script>() ? Enemy.GetComponent<Enemy2Script>().Health
                : Enemy.GetComponent<Enemy3Script>().Health;
            if(Health > 0) {
                GameObject Arrow = Instantiate(ArrowPrefab, Enemy.transform.position + new Vector3(0, 10, 0), Quaternion.identity);
                Arrow.GetComponent<ArrowScript>().Velocity = new Vector3(0, -20, 0);
                Arrow.GetComponent<ArrowScript>().Volley = true;
            }
        }
    }
}
