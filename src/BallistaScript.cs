using UnityEngine;

/// <summary>
/// The castle's ballista. A mouse press shoots an arrow from here towards the pressed point at 20
/// units per second, once the ballista has reloaded. Nothing is shot while paused or after the
/// round is over.
/// </summary>
public class BallistaScript : MonoBehaviour {
    public GameObject ArrowPrefab, MainCam, Canvas;
    float ReloadTimer;

    void Update() {
        // Scaled time, so reloading stops while paused.
        ReloadTimer += Time.deltaTime;

        GameManagerScript Manager = MainCam.GetComponent<GameManagerScript>();
        GameSceneScript Scene = Canvas.GetComponent<GameSceneScript>();
        // The reload bonus is a percentage taken off the base 2 s, as GameSceneScript takes its
        // bonuses off a cooldown. While Reload runs there is no wait at all.
        float ReloadTime = 2 - ((2 * GameManagerScript.ReloadBonus) / 100);

        if(Input.GetMouseButtonDown(0) && !Manager.Paused && !Manager.RoundOver && (ReloadTimer >= ReloadTime || Scene.ReloadA)) {
            Vector3 Target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Target.z = 0;
            Shoot(Target, Scene.TripleA);
            // Triple fires two more arrows, 1 unit above and below the pressed point.
            if(Scene.TripleA) {
                Shoot(Target + Vector3.up, true);
                Shoot(Target - Vector3.up, true);
            }
            ReloadTimer = 0;
        }
    }

    void Shoot(Vector3 Target, bool Triple) {
        GameObject Arrow = Instantiate(ArrowPrefab, transform.position, Quaternion.identity);
        Arrow.GetComponent<ArrowScript>().Velocity = (Target - transform.position).normalized * 20;
        Arrow.GetComponent<ArrowScript>().Triple = Triple;
    }
}
