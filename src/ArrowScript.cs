using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One arrow of the ballista or of a volley. It flies straight at Velocity and goes once it leaves
/// the field. Its style is the special arrow running when it was shot.
/// </summary>
public class ArrowScript : MonoBehaviour {
    public GameObject MainCam, Canvas;
    public Vector3 Velocity;
    public bool Triple, Volley;
    bool Pronged, Sharpened, Poison, Heavy, Spent;
    List<GameObject> EnemiesHit;

    void Start() {
        GameSceneScript Scene = Canvas.GetComponent<GameSceneScript>();
        Pronged = Scene.ProngedA;
        Sharpened = Scene.SharpenedA;
        Poison = Scene.PoisonA;
        Heavy = Scene.HeavyA;
        EnemiesHit = new List<GameObject>();
    }

    void Update() {
        transform.position += Velocity * Time.deltaTime;

        // The field spans about 20 units each way from the centre.
        if(Mathf.Abs(transform.position.x) > 20 || Mathf.Abs(transform.position.y) > 20)
            Destroy(gameObject);
    }

    void OnTriggerStay2D(Collider2D coll) {
        if(Spent || coll.gameObject.tag != "Enemy" || EnemiesHit.Contains(coll.gameObject))
            return;

        // Each arrow upgrade adds to the base 15, then the level bonus is a percentage on top and
        // a Heavy arrow does half as much again. Stone arrows with a 15 bonus give 23.
        float D = 15;
        if(UpgradeMenuScript.StoneArrowU) D += 5;
        if(UpgradeMenuScript.BoneArrowU) D += 5;
        if(UpgradeMenuScript.IronArrowU) D += 5;
        if(UpgradeMenuScript.ObsidianArrowU) D += 10;
        D += (D * GameManagerScript.DamageBonus) / 100;
        if(Heavy) D *= 1.5f;

        // The top quarter of the enemy's collider is its head.
        bool HS = transform.position.y >= coll.bounds.max.y - coll.bounds.size.y / 4;

        // Enemies already at 0 health are passed by.
        bool Killed;
        Enemy1Script E1 = coll.GetComponent<Enemy1Script>();
        Enemy2Script E2 = coll.GetComponent<Enemy2Script>();
        Enemy3Script E3 = coll.GetComponent<Enemy3Script>();
        if(E1 && E1.Health > 0) {
            E1.ArrowHit(transform.position, D, HS, Heavy);
            E1.Bleeding |= Pronged;
            E1.Poisoned |= Poison;
            Killed = E1.Health <= 0;
        }
        else if(E2 && E2.Health > 0) {
            E2.ArrowHit(transform.position, D, HS, Heavy);
            E2.Bleeding |= Pronged;
            E2.Poisoned |= Poison;
            Killed = E2.Health <= 0;
        }
        else if(E3 && E3.Health > 0) {
            E3.ArrowHit(transform.position, D, HS, Heavy);
            E3.Bleeding |= Pronged;
            E3.Poisoned |= Poison;
            Killed = E3.Health <= 0;
        }
        else
            return;

        // The killing hit marks its style, a plain arrow as Normal, for the round's variety.
        if(Killed) {
            GameManagerScript Manager = MainCam.GetComponent<GameManagerScript>();
            Manager.Normal |= !Pronged && !Sharpened && !Poison && !Heavy;
            Manager.Pronged |= Pronged;
            Manager.Sharpened |= Sharpened;
            Manager.Poison |= Poison;
            Manager.Heavy |= Heavy;
            Manager.Triple |= Triple;
            Manager.Volley |= Volley;
        }

        // Sharpened flies on through a second enemy, or through any number with Obsidian arrows.
        EnemiesHit.Add(coll.gameObject);
        if(!Sharpened || (EnemiesHit.Count >= 2 && !UpgradeMenuScript.ObsidianArrowU)) {
            Spent = true;
            Destroy(gameObject);
        }
    }
}
