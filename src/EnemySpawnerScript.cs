/*
 * Spawns three enemy prefab types at this object's position on separate timers. Each Update
 * advances all three timers, and when one passes its random delay the matching prefab is created
 * at a random vertical offset, named "Enemy" plus a running ID, and handed the MainCam and Canvas
 * references. In the scene named "Scene", a type spawns only while its GameManagerScript count is
 * positive, and the next delay grows with the number of live enemies. Elsewhere every type spawns
 * without limit on fixed random delays.
 */
using UnityEngine;

public class EnemySpawnerScript : MonoBehaviour {

	//PUBLIC
	public GameObject EnemyPrefab1, EnemyPrefab2, EnemyPrefab3;public GameObject MainCam, Canvas;

	//PRIVATE
	private float SpawnTimer1, RandomSpawn1,
				  SpawnTimer2, RandomSpawn2,
				  SpawnTimer3, RandomSpawn3;
	/// <summary>
	/// EnemyID keeps instance names distinct; Enemy3Script's poison spreading skips itself by
	/// comparing root names, so repeated names would make enemies skip each other.
	/// </summary>
	private int EnemyID, LiveEnemies;

	// Use this for initialization
	void Start () {

			// First delays stagger the types: type 1 within 0–3 s, type 3 within 5–10 s, type 2
			// within 10–15 s.
			EnemyID = 1;
			RandomSpawn1 = Random.Range (0f, 3f);
			RandomSpawn2 = Random.Range (10f, 15f);
			RandomSpawn3 = Random.Range (5f, 10f);
	}

	// Update is called once per frame
	void Update () {
			SpawnTimer1 += Time.deltaTime;
			SpawnTimer2 += Time.deltaTime;
			SpawnTimer3 += Time.deltaTime;
			// Read once per frame, so every spawn in this frame scales its next delay from the
			// same count.
			LiveEnemies = MainCam.GetComponent<GameManagerScript> ().LiveEnemies;

		//Round Spawn
		if (Application.loadedLevelName == "Scene") {
			if (MainCam.GetComponent<GameManagerScript> ().Enemy1Count > 0) {
				if (SpawnTimer1 > RandomSpawn1) {
					GameObject Enemy1 = Instantiate (EnemyPrefab1);
					Enemy1.transform.position = transform.position +
											   (new Vector3(0, Random.Range (-7, 2.5f), 0));
					Enemy1.name = "Enemy" + EnemyID;
					// The enemy script sits on the first child, while the root is the object it
					// moves. Its Start runs after these assignments, so MainCam is already set
					// when Enemy3Script updates the counts there.
					Enemy1.transform.GetChild(0).GetComponent<Enemy1Script> ().MainCam = MainCam;
					Enemy1.transform.GetChild(0).GetComponent<Enemy1Script> ().Canvas = Canvas;

					EnemyID++;
					SpawnTimer1 = 0;
					// Delay scales with live enemies plus one: with 2 alive the next type 1 spawn
					// comes after 2.4–5.4 s, and with none after 0.8–1.8 s.
					RandomSpawn1 = Random.Range (0.8f * (LiveEnemies+1), 1.8f * (LiveEnemies+1));
				}
			}

			if (MainCam.GetComponent<GameManagerScript> ().Enemy2Count > 0) {
				if (SpawnTimer2 > RandomSpawn2) {
					GameObject Enemy2 = Instantiate (EnemyPrefab2);
					Enemy2.transform.position = transform.position +
						(new Vector3 (0, Random.Range (-7, 2.5f), 0));
					Enemy2.name = "Enemy" + EnemyID;
					Enemy2.transform.GetChild (0).GetComponent<Enemy2Script> ().MainCam = MainCam;
					Enemy2.transform.GetChild (0).GetComponent<Enemy2Script> ().Canvas = Canvas;

					EnemyID++;
					SpawnTimer2 = 0;
					RandomSpawn2 = Random.Range (2f * (LiveEnemies+1), 3f * (LiveEnemies+1));
				}
			}

			if (GameObject.Find ("Main Camera").GetComponent<GameManagerScript> ().Enemy3Count > 0) {
				if (SpawnTimer3 > RandomSpawn3) {
					GameObject Enemy3 = Instantiate (EnemyPrefab3);
					Enemy3.transform.position = transform.position +
						(new Vector3 (0, Random.Range (-7, 2.5f), 0));
					Enemy3.name = "Enemy" + EnemyID;
					Enemy3.transform.GetChild (0).GetComponent<Enemy3Script> ().MainCam = MainCam;
					Enemy3.transform.GetChild (0).GetComponent<Enemy3Script> ().Canvas = Canvas;

					EnemyID++;
					SpawnTimer3 = 0;
					RandomSpawn3 = Random.Range (1f * (LiveEnemies+1), 2f * (LiveEnemies+1));
				}
			}

		//Menu Spawn
		} else {
			if (SpawnTimer1 > RandomSpawn1) {
				GameObject Enemy1 = Instantiate (EnemyPrefab1);
				Enemy1.transform.position = transform.position +
				(new Vector3 (0, Random.Range (-7.5f, 2.5f), 0));
				Enemy1.name = "Enemy" + EnemyID;
				Enemy1.transform.GetChild(0).GetComponent<Enemy1Script> ().MainCam = MainCam;
				Enemy1.transform.GetChild (0).GetComponent<Enemy1Script> ().Canvas = Canvas;

				EnemyID++;
				SpawnTimer1 = 0;

				// Menu spawns ignore the live enemy count, so the delay stays between 0.5 and 4 s.
				RandomSpawn1 = Random.Range (0.5f, 4);
			}

			if (SpawnTimer2 > RandomSpawn2) {
				RandomSpawn2 = Random.Range (5f, 15f);
				GameObject Enemy2 = Instantiate (EnemyPrefab2);
				Enemy2.transform.position = transform.position +
					(new Vector3 (0, Random.Range (-7.5f, 2.5f), 0));
				Enemy2.name = "Enemy" + EnemyID;
				Enemy2.transform.GetChild (0).GetComponent<Enemy2Script> ().MainCam = MainCam;
				Enemy2.transform.GetChild (0).GetComponent<Enemy2Script> ().Canvas = Canvas;

				EnemyID++;
				SpawnTimer2 = 0;
			}

			if (SpawnTimer3 > RandomSpawn3) {
				RandomSpawn3 = Random.Range (5f, 15f);
				GameObject Enemy3 = Instantiate (EnemyPrefab3);
				Enemy3.transform.position = transform.position +
					(new Vector3 (0, Random.Range (-7.5f, 2.5f), 0));
				Enemy3.name = "Enemy" + EnemyID;
				Enemy3.transform.GetChild (0).GetComponent<Enemy3Script> ().MainCam = MainCam;
				Enemy3.transform.GetChild (0).GetComponent<Enemy3Script> ().Canvas = Canvas;

				EnemyID++;
				SpawnTimer3 = 0;
			}
		}
	}
}
