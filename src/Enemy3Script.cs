using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Drives one enemy from spawn to death. It sits on a child of the spawned root, so movement goes
/// through transform.parent and bounds checks use transform.root.
/// </summary>
public class Enemy3Script : MonoBehaviour {

	//PUBLIC
	public GameObject HitXpPrefab, KillXpPrefab, MainCam, Canvas;
	private AudioSource Audio;
	public AudioClip AttackSFX;
	public AnimationClip RunAnim, AttackAnim,
		HitAnim1, DeathAnim1,
		HitAnim2, DeathAnim2;
	public Animator anim;
	public ParticleSystem BloodFX, BleedingFX, PoisonFX;
	public float Speed, Damage, Health, HitTimer;
	public bool Bleeding, Poisoned;
	public float PoisonAmount;

	//PRIVATE
	private GameObject [] GOs;
	private List<GameObject> AllEnemies;
	private bool Moving, AtCastleWall, Hit, HeadShot, Knockback,
	BloodCheck, PoisonCheck, NearPoison, AudioPlaying, Dead, XpAnim, DeathAnim;
	private float ArrowDamage, DeathTimer;
	private int HitXp, KillXp;
	private Vector3 HitPos, FurthestPoint;

	// Use this for initialization
	void Start () {
			// These overwrite any values set in the Inspector, so tuning Speed, Damage or Health
			// there has no effect.
			Audio = GetComponent<AudioSource> ();

			Moving = true;
			Speed = 2.5f;
			Damage = 2;
			Health = 45;

			HitXp = 15;
			KillXp = 20;

		//GameManager Enemy Count Updated
		if (Application.loadedLevelName == "Scene") {
			// Counts one spawn against the round quota. The spawner stops making this type once
			// Enemy3Count reaches 0.
			MainCam.GetComponent<GameManagerScript> ().Enemy3Count--;
			MainCam.GetComponent<GameManagerScript> ().LiveEnemies++;
		}
	}

	//Oil Damage and Castle Contact
	void OnTriggerStay2D (Collider2D coll) {

		//Damaged by Oil
		if (coll.gameObject.tag == "Oil") {

			// Drains 2.5 health per second while inside oil. That is 18 seconds for a full 45.
			Health -= Time.deltaTime * 2.5f;
			MainCam.GetComponent<GameManagerScript> ().Oil = true;
		}

		//Attack Trigger
		if (coll.gameObject.tag == "Castle") {
			Moving = false;
			AtCastleWall = true;

			// Records the first contact point only, with an x of 0 meaning unset. Later Update
			// calls clamp the root back to this point so the enemy cannot push through the wall.
			if (FurthestPoint.x == 0) {
				FurthestPoint = transform.root.transform.position;
			}
		}
	}

	//Arrow Hit and Special Properties
	public void ArrowHit (Vector3 HP, float D, bool HS, bool KB) {

		// Only records the hit here. Update plays the reaction and runs it for about one second.
		Hit = true;
		HitPos = HP;
		ArrowDamage = D;

		//Hit Modifiers
		HeadShot = HS;
		Knockback = KB;

		//Reset Hit XP
		HitXp=15;
		if (HeadShot) {
			ArrowDamage*=2;
			HitXp*=2;
		}

		//Create XP Prefab
		GameObject HitXpUI = Instantiate (HitXpPrefab);
		HitXpUI.transform.SetParent (Canvas.transform);
		HitXpUI.transform.position = Camera.main.WorldToScreenPoint (this.transform.position);
		HitXpUI.GetComponent<Text> ().text = "-"+(int)ArrowDamage;
		HitXpUI.GetComponent<Text> ().fontSize = 30;

		//Add Xp
		GameManagerScript.TotalXp += HitXp;
		// Round XP is credited at three times the total XP. A plain hit adds 15 and 45.
		GameManagerScript.PlayerRoundXp += HitXp*3;
		Health -= ArrowDamage;

		//Blood FX
		ParticleSystem Blood = Instantiate (BloodFX, HitPos, BloodFX.transform.rotation);
		Blood.transform.parent = transform;
	}

	//Spread Poison
	void SpreadPoison () {

		// With the upgrade a poisoned enemy only spreads poison. The fully-poisoned check runs
		// only when this branch is skipped.
		if (Poisoned && UpgradeMenuScript.ObsidianArrowU) {

			//CurrentEnemy Position
			Vector2 EnemyPos = new Vector2 (transform.position.x, transform.position.y);

			//Get All Enemies
			GOs = GameObject.FindGameObjectsWithTag ("Enemy");
			foreach (GameObject Enemy in GOs) {

				//Skip Current Enemy
				if (transform.root.gameObject.name != Enemy.transform.root.gameObject.name) {

					//If Enemies are Close and not Poisoned
					if (Enemy.GetComponent<Enemy1Script>()) {
						if (!Enemy.GetComponent<Enemy1Script>().Poisoned){

							//Enemy Positions
							Vector2 NearbyEnemyPos = new Vector2 (Enemy.transform.position.x, Enemy.transform.position.y);

							//Increase Poison if close
							if (Vector2.Distance(EnemyPos, NearbyEnemyPos) < 2.5f) {
								// Per frame adds elapsed seconds, so a neighbour within 2.5 units
								// becomes poisoned after more than 4 seconds of contact.
								Enemy.GetComponent<Enemy1Script>().PoisonAmount += Time.deltaTime;
							}
						}
					} else if (Enemy.GetComponent<Enemy2Script>()) {
						if (!Enemy.GetComponent<Enemy2Script>().Poisoned){

							//Enemy Positions
							Vector2 NearbyEnemyPos = new Vector2 (Enemy.transform.position.x, Enemy.transform.position.y);

							//Increase Poison if close
							if (Vector2.Distance(EnemyPos, NearbyEnemyPos) < 2.5f) {
								Enemy.GetComponent<Enemy2Script>().PoisonAmount += Time.deltaTime;
							}
						}
					} else if (Enemy.GetComponent<Enemy3Script>()) {
						if (!Enemy.GetComponent<Enemy3Script>().Poisoned){

							//Enemy Positions
							Vector2 NearbyEnemyPos = new Vector2 (Enemy.transform.position.x, Enemy.transform.position.y);

							//Increase Poison if close
							if (Vector2.Distance(EnemyPos, NearbyEnemyPos) < 2.5f) {
								Enemy.GetComponent<Enemy3Script>().PoisonAmount += Time.deltaTime;
							}
						}
					}
				}
			}

			//After x time enemy is fully poisoned
		} else if (PoisonAmount > 4f) {
			Poisoned = true;
		}
	}

	//Change Layers
	void ChangeLayer () {

		// Walks exactly three levels of EnemyLimb children. Deeper limbs keep their old sorting
		// layer.
		foreach (Transform child in transform) {
			if (child.tag == "EnemyLimb") {

				//Top Level
				child.gameObject.GetComponent<SpriteRenderer> ().sortingLayerName = "Middleground";
				child.gameObject.GetComponent<SpriteRenderer> ().sortingOrder = 1;

				foreach (Transform child2 in child.transform) {
					if (child2.tag == "EnemyLimb") {

						//Second Level
						child2.gameObject.GetComponent<SpriteRenderer> ().sortingLayerName = "Middleground";
						child2.gameObject.GetComponent<SpriteRenderer> ().sortingOrder = 1;

						foreach (Transform child3 in child2.transform) {
							if (child3.tag == "EnemyLimb") {

								//Third Level
								child3.gameObject.GetComponent<SpriteRenderer> ().sortingLayerName = "Middleground";
								child3.gameObject.GetComponent<SpriteRenderer> ().sortingOrder = 1;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Runs every frame after death until the kill XP has been given, because Update stops calling
	/// it once XpAnim is set.
	/// </summary>
	void Died () {

		//Death At Castle Wall
		if (AtCastleWall) {
			DeathAnim = true;
			anim.Play (DeathAnim1.name);
			Audio.Stop ();
			AudioPlaying = false;
		}

		// Without this guard a new random death animation would restart every frame.
		if (!DeathAnim) {

			//Random Animation Of Death
			if (Random.Range (0, 2) == 0) {
				anim.Play (DeathAnim1.name);
			} else {
				anim.Play (DeathAnim2.name);
			}

			DeathAnim = true;
		}

		//Slight Delay Before Kill Xp
		DeathTimer += Time.deltaTime;
		// Kill XP and its text appear once, 0.75 seconds after death. XpAnim also stops all
		// further Update work, leaving the corpse in place.
		if (DeathTimer > 0.75f && !XpAnim) {

			//Create KillXP Prefab
			GameObject KillXpUI = Instantiate (KillXpPrefab);
			KillXpUI.transform.SetParent (Canvas.gameObject.transform);
			KillXpUI.transform.position = Camera.main.WorldToScreenPoint (this.transform.position);
			KillXpUI.GetComponent<Text> ().text = "+" + KillXp+"XP";
			KillXpUI.GetComponent<Text> ().fontSize = 35;

			//Add XP
			GameManagerScript.TotalXp += KillXp;
			GameManagerScript.PlayerRoundXp += KillXp*3;

			//Complete
			XpAnim = true;
		}

		//Stop All Status Effects
		Bleeding = false;
		Poisoned = false;
		foreach (Transform child in transform) {
			// Matches the names given in StatusCheck, so those particle children are removed by
			// name.
			if (child.gameObject.name == "Poison" || child.gameObject.name =="Bleeding") {
				Destroy (child.gameObject);
			}
		}
	}

	//Status Checker
	void StatusCheck () {

		//Bleeding Check
		if (Bleeding) {
			// Both bleeding and poison drain 2 health per second and stack, for 4 per second
			// together.
			Health -= Time.deltaTime * 2;

			if (!BloodCheck) {
				if (UpgradeMenuScript.ObsidianArrowU) {
					// Halves speed once per bleed, because BloodCheck is never reset.
					Speed *= 0.5f;
					anim.speed = 0.5f;
				}
				ParticleSystem Bleed = Instantiate (BleedingFX, HitPos, BleedingFX.transform.rotation);
				Bleed.name = "Bleeding";
				Bleed.transform.parent = transform;
				BloodCheck = true;
			}
		}

		//Poison Check
		if (Poisoned) {
			Health -= Time.deltaTime * 2;

			if (!PoisonCheck) {
				ParticleSystem Poison = Instantiate (PoisonFX, transform.position, PoisonFX.transform.rotation);
				Poison.name = "Poison";
				Poison.transform.parent = transform;
				PoisonCheck = true;
			}
		}
	}

	// Update is called once per frame
	void Update () {

		//Pause Voice
		if (MainCam.GetComponent<GameManagerScript> ().Paused) {
			Audio.Stop();
			AudioPlaying = false;
		}

		if (!XpAnim) {

			//Death
			if (!Dead && Health <= 0) {
				Dead = true;

				//Update Enemy Count
				if (Application.loadedLevelName == "Scene") {
					MainCam.GetComponent<GameManagerScript> ().LiveEnemies--;
				}
			}

			//Not Dead
			if (!Dead) {

				//Peak Control
				if (FurthestPoint.x > 0) {
					Vector3 CurrentPoint = transform.root.transform.position;

					//Stop At Destination
					if (CurrentPoint.x > FurthestPoint.x) {
						transform.root.transform.position = FurthestPoint;
					}
				}

				//Hit Reaction
				if (Hit) {HitTimer+=Time.deltaTime;

					//Stop Moving and Audio
					Audio.Stop ();
					Moving = false;
					AudioPlaying = false;

					//Anim Hit
					if (!HeadShot) {
						anim.Play (HitAnim1.name);
					} else {
						anim.Play (HitAnim2.name);
					}

					//If Knockback On
					if (Knockback) {
						AtCastleWall = false;

						if (UpgradeMenuScript.ObsidianArrowU) {
							// Knockback pushes the enemy back at 5 units per second for the whole
							// hit timer, about 5 units in total.
							transform.parent.transform.Translate (-Vector2.right * Time.deltaTime * 5);
						}
					}

					//Reset Hit
					if (HitTimer > 1) {Moving = true;
						Hit = false;
						Knockback = false; HitTimer = 0;
					}
				}

				//Move
				if (Moving) {
					if (!Hit) {
						anim.Play (RunAnim.name);
					} transform.parent.transform.Translate (Vector2.right * Time.deltaTime * Speed);
				}

				//If At Castle Stop Walking and Play Attack Animation
				//Damage Castle
				if (AtCastleWall && !Hit) {
					anim.Play (AttackAnim.name);
					// Damages the castle at Damage per second, 2 by default, through the scene's
					// GameSceneScript.
					Canvas.GetComponent<GameSceneScript> ().CastleDamage += Damage * Time.deltaTime;

					//Play Audio
					if (!AudioPlaying && !MainCam.GetComponent<GameManagerScript> ().Paused) {
						Audio.clip = AttackSFX;
						Audio.Play ();
						Audio.loop = true;
						AudioPlaying = true;
					}
				}

				//Check on Status
				StatusCheck ();

				//Spread Poison
				SpreadPoison();

				//Stop Audio When Round Over
				if (MainCam.GetComponent<GameManagerScript> ().RoundOver) {
					Audio.Stop ();
				}

				//Delete When off Screen
				if (transform.position.x > 20) {
					Destroy (transform.parent.gameObject);
				}

			//Died
			} else {
				Died ();
				ChangeLayer ();
			}
		}
	}
}
