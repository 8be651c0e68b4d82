/*
 * Drives one enemy that walks right toward a castle, attacks it while touching its trigger, and
 * reacts to arrow hits, oil, bleeding and poison until its health runs out. Other scripts call
 * ArrowHit, and each Update frame then plays the hit reaction, moves, attacks, applies status
 * damage and spreads poison. Once health reaches zero, Update runs Died and ChangeLayer until the
 * kill XP is awarded, after which XpAnim makes Update do nothing. Spawn and death adjust counters
 * on the GameManagerScript of MainCam, but only in the level named "Scene".
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;

public class Enemy1Script : MonoBehaviour {

	public GameObject HitXpPrefab;
	public GameObject KillXpPrefab;
	public GameObject MainCam;
	public GameObject Canvas;

	AudioSource Audio;
	public AudioClip AttackSFX;

	public AnimationClip RunAnim;
	public AnimationClip AttackAnim;
	public AnimationClip HitAnim1;
	public AnimationClip DeathAnim1;
	public AnimationClip HitAnim2;
	public AnimationClip DeathAnim2;
	public Animator anim;

	public ParticleSystem BloodFX;
	public ParticleSystem BleedingFX;
	public ParticleSystem PoisonFX;

	public float Speed;
	public float Damage;
	public float Health;
	/// <summary>
	/// Seconds spent in the current hit reaction; Update resets it to zero and resumes walking once
	/// it passes 1.
	/// </summary>
	public float HitTimer;

	public bool Bleeding;
	public bool Poisoned;
	/// <summary>
	/// Exposure from nearby poisoned enemies, growing one unit per second per neighbour; above 4
	/// this enemy becomes Poisoned.
	/// </summary>
	public float PoisonAmount;

	GameObject[] GOs;
	List<GameObject> AllEnemies;

	bool Moving;
	bool AtCastleWall;
	bool Hit;
	bool HeadShot;
	bool Knockback;
	bool BloodCheck;
	bool PoisonCheck;
	bool NearPoison;
	bool AudioPlaying;
	bool Dead;
	bool XpAnim;
	bool DeathAnim;

	float ArrowDamage;
	float DeathTimer;

	int HitXp;
	int KillXp;

	Vector3 HitPos;
	/// <summary>
	/// Root position at first castle contact; a zero x means none is recorded yet.
	/// </summary>
	Vector3 FurthestPoint;

	void Start () {

		Audio = GetComponent<AudioSource>();

		Moving = true;

		Speed = 1.25f;
		Damage = 4;
		Health = 70;

		HitXp = 10;
		KillXp = 25;

		// Counts this enemy as spawned: one fewer Enemy1 left and one more alive. Update removes
		// the live count once on death, guarded by Dead.
		if (Application.loadedLevelName == "Scene") {

			MainCam.GetComponent<GameManagerScript>().Enemy1Count -= 1;
			MainCam.GetComponent<GameManagerScript>().LiveEnemies += 1;

		}

	}

	void OnTriggerStay2D (Collider2D coll) {

		if (coll.gameObject.tag == "Oil") {

			Health -= Time.deltaTime * 2.5f;
			MainCam.GetComponent<GameManagerScript>().Oil = true;

		}

		if (coll.gameObject.tag == "Castle") {

			Moving = false;
			AtCastleWall = true;

			// Recording only while x is zero keeps the first contact position as the clamp point.
			if (FurthestPoint.x == 0) {

				FurthestPoint = transform.root.transform.position;

			}

		}

	}

	/// <summary>
	/// Damage and XP are booked at once, while the hit animation, knockback and death check happen
	/// in later Update frames. HitXp is reset to 10 on each call so an earlier headshot's doubling
	/// does not carry over. Example: D = 15 with a headshot gives 30 damage, shows "-30", adds 20
	/// to TotalXp and 60 to PlayerRoundXp.
	/// </summary>
	public void ArrowHit (Vector3 HP, float D, bool HS, bool KB) {
		
		Hit = true;

		HitPos = HP;
		ArrowDamage = D;

		HeadShot = HS;
		Knockback = KB;

		HitXp = 10;

		if (HeadShot) {

			ArrowDamage *= 2;
			HitXp *= 2;

		}


		GameObject HitXpUI = Instantiate(HitXpPrefab);
		HitXpUI.transform.SetParent(Canvas.transform);

		HitXpUI.transform.position = Camera.main.WorldToScreenPoint(transform.position);
		// The cast truncates, so 12.8 damage shows "-12" while Health still loses 12.8.
		HitXpUI.GetComponent<Text>().text = "-" + (int)ArrowDamage;
		HitXpUI.GetComponent<Text>().fontSize = 30;

		GameManagerScript.TotalXp += HitXp;
		GameManagerScript.PlayerRoundXp += HitXp*3;

		Health -= ArrowDamage;

		ParticleSystem Blood = Instantiate(BloodFX, HitPos, BloodFX.transform.rotation);
		Blood.transform.parent = transform;

	}

	/// <summary>
	/// An unpoisoned enemy turns Poisoned once PoisonAmount passes 4; a poisoned one, with the
	/// ObsidianArrowU upgrade, feeds PoisonAmount of each unpoisoned enemy of the three kinds
	/// within 2.5 units. Two poisoned neighbours add twice deltaTime per frame, so exposure passes
	/// 4 after about 2 seconds.
	/// </summary>
	void SpreadPoison () {

		if (Poisoned) {

			if (UpgradeMenuScript.ObsidianArrowU) {

				Vector2 EnemyPos = new Vector2 (transform.position.x, transform.position.y);

				GOs = GameObject.FindGameObjectsWithTag ("Enemy");

				foreach (GameObject Enemy in GOs) { 
					
					// Skips any tagged object whose root has the same name as this enemy's root,
					// so it does not feed itself.
					if (transform.root.gameObject.name != Enemy.transform.root.gameObject.name) {

						if (Enemy.GetComponent<Enemy1Script>()) {

							if (!Enemy.GetComponent<Enemy1Script>().Poisoned) {

								Vector2 NearbyEnemyPos = new Vector2 (Enemy.transform.position.x, Enemy.transform.position.y);

								if (Vector2.Distance(EnemyPos, NearbyEnemyPos) < 2.5F) {

									Enemy.GetComponent<Enemy1Script>().PoisonAmount += Time.deltaTime;

								}

							}

						} else if (Enemy.GetComponent<Enemy2Script>()) {

							if (!Enemy.GetComponent<Enemy2Script>().Poisoned) {

								Vector2 NearbyEnemyPos = new Vector2 (Enemy.transform.position.x, Enemy.transform.position.y);

								if (Vector2.Distance(EnemyPos, NearbyEnemyPos) < 2.5F) {

									Enemy.GetComponent<Enemy2Script>().PoisonAmount += Time.deltaTime;

								}

							}

						} else if (Enemy.GetComponent<Enemy3Script>()) {

							if (!Enemy.GetComponent<Enemy3Script>().Poisoned) {

								Vector2 NearbyEnemyPos = new Vector2 (Enemy.transform.position.x, Enemy.transform.position.y);

								if (Vector2.Distance(EnemyPos, NearbyEnemyPos) < 2.5F) {

									Enemy.GetComponent<Enemy3Script>().PoisonAmount += Time.deltaTime;

								}

							}

						}

					}

				}

			}

		} else {

			// Spreading starts only on the next call, since the poisoned branch was already passed
			// this frame.
			if (PoisonAmount > 4) {

				Poisoned = true;

			}

		}

	}

	/// <summary>
	/// Moves sprites tagged EnemyLimb to layer "Middleground", order 1, down to three levels of
	/// children; an untagged child stops the walk into its own children.
	/// </summary>
	void ChangeLayer () {

		foreach (Transform Limb in transform) {

			if (Limb.tag == "EnemyLimb") {

				Limb.gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "Middleground";
				Limb.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 1;

				foreach (Transform Limb2 in Limb.transform) {

					if (Limb2.tag == "EnemyLimb") {

						Limb2.gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "Middleground";
						Limb2.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 1;

						foreach (Transform Limb3 in Limb2.transform) {

							if (Limb3.tag == "EnemyLimb") {

								Limb3.gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "Middleground";
								Limb3.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 1;

							}

						}

					}

				}

			}

		}

	}
	
	/// <summary>
	/// Runs every frame while dead until kill XP is awarded. At the castle wall DeathAnim1 is
	/// replayed on each call; elsewhere one clip is chosen once, as Random.Range(0, 2) on ints
	/// returns 0 or 1.
	/// </summary>
	void Died () {

		if (AtCastleWall) {

			DeathAnim = true;

			anim.Play (DeathAnim1.name);

			Audio.Stop();
			AudioPlaying = false;

		}

		if (!DeathAnim) {

			if (Random.Range(0, 2) == 0) {

				anim.Play (DeathAnim1.name);

			} else {

				anim.Play (DeathAnim2.name);

			}

			DeathAnim = true;

		}

		DeathTimer += Time.deltaTime;

		// After 0.75 seconds of dying, adds 25 to TotalXp and 75 to PlayerRoundXp once; XpAnim
		// then stops all further Update work.
		if (DeathTimer > 0.75F && !XpAnim) {

			GameObject KillXpUI = Instantiate(KillXpPrefab);
			KillXpUI.transform.SetParent(Canvas.gameObject.transform);

			KillXpUI.transform.position = Camera.main.WorldToScreenPoint(transform.position);
			KillXpUI.GetComponent<Text>().text = "+" + KillXp + "XP";
			KillXpUI.GetComponent<Text>().fontSize = 35;

			GameManagerScript.TotalXp += KillXp;
			GameManagerScript.PlayerRoundXp += KillXp*3;

			XpAnim = true;

		}

		// The particle children are found by the names StatusCheck gave them.
		Bleeding = Poisoned = false;

		foreach (Transform child in transform) {

			if (child.gameObject.name == "Poison" || child.gameObject.name == "Bleeding") {

				Destroy(child.gameObject);

			}

		}

	}

	/// <summary>
	/// Bleeding and poison each cost 2 health per second and stack to 4. BloodCheck and PoisonCheck
	/// make the particle spawn and, with the upgrade, the halving of Speed and animator speed
	/// happen once.
	/// </summary>
	void StatusCheck () {

		if (Bleeding) {

			Health -= Time.deltaTime * 2;

			if (!BloodCheck) {

				if (UpgradeMenuScript.ObsidianArrowU) {

					Speed *= 0.5f;
					anim.speed = 0.5f;

				}

				ParticleSystem Bleed = Instantiate(BleedingFX, HitPos, BleedingFX.transform.rotation);
				Bleed.name = "Bleeding";
				Bleed.transform.parent = transform;

				BloodCheck = true;

			}

		} if (Poisoned) {

			Health -= Time.deltaTime * 2;

			if (!PoisonCheck) {

				ParticleSystem Poison = Instantiate(PoisonFX, transform.position, PoisonFX.transform.rotation);
				Poison.name = "Poison";
				Poison.transform.parent = transform;

				PoisonCheck = true;

			}

		} 

	}

	void Update () {

		// The attack loop below does not restart until Paused is false again.
		if (MainCam.GetComponent<GameManagerScript>().Paused) {

			Audio.Stop ();
			AudioPlaying = false;

		}

		if (!XpAnim) {

			// Death is seen here, one frame after the damage that caused it.
			if (!Dead && Health <= 0) {

				Dead = true;

				if (Application.loadedLevelName == "Scene") {
					
					MainCam.GetComponent<GameManagerScript>().LiveEnemies -= 1;

				}

			}

			if (!Dead) {

				// Once a contact point is known, the root is pulled back whenever it moves past it
				// to the right, such as when walking resumes after a hit.
				if (FurthestPoint.x > 0) {

					Vector3 Pos = transform.root.transform.position;

					if (Pos.x > FurthestPoint.x) {

						transform.root.transform.position = FurthestPoint;

					}

				}

				if (Hit) {

					HitTimer += Time.deltaTime;
					Audio.Stop ();
					Moving = AudioPlaying = false;

					if (!HeadShot) {

						anim.Play (HitAnim1.name);

					} else {

						anim.Play (HitAnim2.name);

					}

					// Clearing AtCastleWall stops the attack until OnTriggerStay2D sets it again
					// on contact. With the upgrade the parent is pushed left 5 units per second
					// during the hit.
					if (Knockback) {

						AtCastleWall = false;

						if (UpgradeMenuScript.ObsidianArrowU) {

							transform.parent.transform.Translate(-Vector2.right*Time.deltaTime*5);

						}

					}

					// A further ArrowHit during the reaction does not restart this timer.
					if (HitTimer > 1) {

						Moving = true;
						Hit = Knockback = false;
						HitTimer = 0;

					}

				} 

				if (Moving) {

					if(!Hit) { anim.Play(RunAnim.name); }

					transform.parent.transform.Translate(Vector2.right*Time.deltaTime*Speed);

				} 

				if (AtCastleWall && !Hit) {

					anim.Play(AttackAnim.name);

					// Damage accrues per second, 4 per second for this enemy.
					Canvas.GetComponent<GameSceneScript>().CastleDamage += Damage*Time.deltaTime;

					if (!AudioPlaying && !MainCam.GetComponent<GameManagerScript>().Paused) {

						Audio.clip = AttackSFX;
						Audio.Play();
						Audio.loop = true;
						AudioPlaying = true;

					}

				}

				StatusCheck();
				SpreadPoison();

				if (MainCam.GetComponent<GameManagerScript>().RoundOver) {

					Audio.Stop();

				}

				if (transform.position.x > 20) {

					Destroy(transform.parent.gameObject);

				}

			} else {

				Died();
				ChangeLayer ();

			}

		}

	}

}
