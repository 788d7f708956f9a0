/*
 * Drives one spawned customer from arrival to exit. Start claims the slot given by
 * ClientiManager.slotLiber, works out patience and walking step from VarManager levels, and walks
 * the customer in with chained hop tweens. On arrival, finalAnim marks the slot "full", shows the
 * order and timer, and sets up an idle sprite animation. Update then counts patience down and
 * swaps faces while the slot is "full", shows a happy pose on "verificatGata", and on "animPleaca"
 * calls pleacaClient, which clears the order and walks the customer out until finalAnimBack frees
 * the slot and destroys the object. All coordination with other customers goes through static
 * arrays of ClientiManager and VarManager indexed by slot.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Clienti : MonoBehaviour {
	public Transform timerClientObj;
	public Sprite happyFace;
	public Sprite neutralFace;
	public Sprite sadFace;
	public Sprite bodyIn;
	public Sprite bodyOut;
	/// <summary>
	/// Frame sequences for idle variants 0, 1 and 2; VarManager.tipAnimIdle for this customer type
	/// picks which one plays.
	/// </summary>
	public Sprite[] animIdle1;
	public Sprite[] animIdle2;
	public Sprite[] animIdle3;
	/// <summary>
	/// Renderer that shows bodyIn, bodyOut or the current idle frame.
	/// </summary>
	public Transform handIdle;
	/// <summary>
	/// Remaining patience in seconds; timpStatie keeps the starting value so the face thresholds in
	/// Update can be fractions of it.
	/// </summary>
	private float timpAsteptare;
	private float timpStatie;
	private bool bolPlecat;
	private bool bolAjuns;
	private AbstractGoTween _tweenPoz;
	/// <summary>
	/// Target of the current walk; set to the slot's x on entry.
	/// </summary>
	private Vector3 vectorPos;
	private Vector3 vectorPosIn;
	/// <summary>
	/// Index into every per-slot array of ClientiManager.
	/// </summary>
	private int slot;
	private GameObject _audioS;
	private int reteteGata;
	/// <summary>
	/// Horizontal distance of one hop; each hop is two 0.2 s tweens.
	/// </summary>
	private float vitezaMers;
	private int indexClient;
	/// <summary>
	/// Position of this slot in ClientiManager.ordineAparitie, set in pleacaClient and reused by
	/// finalAnimBack.
	/// </summary>
	private int index;
	/// <summary>
	/// Seconds added back to patience on each frame the slot's servitClient flag is set.
	/// </summary>
	private float procent;

	private int nrAnimIdle;
	/// <summary>
	/// Current frame index into the active idle array.
	/// </summary>
	private int nrSpriteAnim;
	private bool bolAnimIdle;
	/// <summary>
	/// Countdown to the next idle frame; before the first frame it holds the random start delay.
	/// </summary>
	private float timpAnimIdle;
	private float timpAnimFrame;
	private float timpAnimFrame2;
	/// <summary>
	/// Total time the idle animation may run before it stops and the variant advances.
	/// </summary>
	private float timpAnimAll;
	private bool bolTutorial;
	private int nrClient;
	/// <summary>
	/// Ping-pong direction for the idle frames: 1 steps forward, -1 steps back.
	/// </summary>
	private int directie;
	private bool firstAnim;
	/// <summary>
	/// Guards the variant advance so each customer moves VarManager.tipAnimIdle on at most once.
	/// </summary>
	private bool nextFrame;
	private bool startAnim;
	/// <summary>
	/// Random roll reused for several sound chances; a sound plays only when it is 0.
	/// </summary>
	private int sansa;

	private int sunetAlesStart;
	private int sunetAlesJoc;
	private int sunetAlesFinal;
	/// <summary>
	/// Makes the finishing sound roll happen only once per customer.
	/// </summary>
	private bool bolSunetFinal;


	/// <summary>
	/// Sets up the customer before its first frame; the tutorial flag depends on which station is
	/// active.
	/// </summary>
	void Start () {
		bolTutorial = false;
		startAnim = false;
		switch (VarManager.statieCurenta) {
		case 0:
			if (VarManager.bolTutorial && VarManager.pasTutorial == 4) {
				bolTutorial = true;
			}
			break;
		case 1:
			if (VarManager.bolTutorialDonuts) {
				bolTutorial = true;
			}
			break;
		case 2:
			if (VarManager.bolTutorialSandwich) {
				bolTutorial = true;
			}
			break;
		case 3:
			if (VarManager.bolTutorialBD) {
				bolTutorial = true;
			}
			break;
		case 4:
			if (VarManager.bolTutorialHD) {
				bolTutorial = true;
			}
			break;
		case 5:
			if (VarManager.bolTutorialPizza) {
				bolTutorial = true;
			}
			break;
		}
		handIdle.GetComponent<SpriteRenderer> ().sprite = bodyIn;
		bolSunetFinal = true;
		_audioS = GameObject.FindGameObjectWithTag("AudioClient");
		// Random.Range with ints excludes the upper bound, so customer types 1 and 2 draw sound 15
		// to 24 and the others draw from 26 to 33, 38 to 40 and 34 to 37.
		if (name == "clients_1Idle(Clone)" || name == "clients_2Idle(Clone)") {
			sunetAlesStart = UnityEngine.Random.Range (15, 25);
			sunetAlesFinal = UnityEngine.Random.Range (15, 25);
		} else {
			sunetAlesStart = UnityEngine.Random.Range (26, 34);
			sunetAlesFinal = UnityEngine.Random.Range (38, 41);
			sunetAlesJoc = UnityEngine.Random.Range (34, 38);
		}
		// Gives a 1 in 2 chance of the greeting sound in finalAnim.
		sansa = UnityEngine.Random.Range (0, 2);
		slot = ClientiManager.slotLiber;
		indexClient = ClientiManager.choice;
		// For example, waitWaiterLevel 20 and a client patience level of 3 give 20 + 2 * 0.5 = 21
		// seconds.
		timpAsteptare = VarManager.waitWaiterLevel + (VarManager.levelTimpAsteptareClienti[indexClient] - 1) * 0.5f;
		timpStatie = timpAsteptare;
		// With a station timeProcent of 10 and 21 seconds of patience, procent is 2.1 seconds.
		procent = (Item.timeProcent [VarManager.statieCurenta] / 100f) * timpAsteptare;
		vitezaMers = 0.3f;
		// Level 1 keeps 0.3; level 3 gives 0.3 + 0.3 * (0.1 + 0.02) = 0.336 per hop.
		if (VarManager.levelVitezaClienti [indexClient] > 1) {
			vitezaMers = vitezaMers + vitezaMers * (0.1f + (VarManager.levelVitezaClienti [indexClient] - 2) * 0.02f);
		}

		// The slot is claimed and the walk started only when the slot is "empty"; otherwise no
		// walk starts and the slot's shared state is not touched.
		if (ClientiManager.stareSlot [slot] == "empty") {
			ClientiManager.stareSlot [slot] = "venit";
			ClientiManager.listClienti [slot] = transform;
			vectorPos = new Vector3 (ClientiManager.pozX[slot], transform.position.y, 0);

			AnimClient ();
		}

		// Outside the tutorial the spawn flag is cleared here so that ClientiManager can spawn
		// again.
		if (!bolTutorial) {
			ClientiManager.bolAparut = false;
		}

		nrSpriteAnim = 0;
		bolAnimIdle = false;
		// The delay before the first idle frame is a whole number from 1 up to, but not including,
		// half the patience; 21 seconds gives 1 to 9.
		timpAnimIdle = UnityEngine.Random.Range (1, (int)(timpStatie / 2));
	}


	/// <summary>
	/// Runs once the walk reaches the slot: it turns the order bubble, order items and timer canvas
	/// on and starts the patience countdown by setting bolAjuns.
	/// </summary>
	void finalAnim() {
		ClientiManager.stareSlot [slot] = "full";
		transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
		VarManager.slotRetete = slot;
		// Enables the renderer of each requested order item and of all its children.
		for(int x = 0; x < ClientiManager.elementeCerute[slot]; x++) {
			SpriteRenderer[] r = ClientiManager.comenziCeruteAll[slot][x].GetComponentsInChildren<SpriteRenderer>();
			ClientiManager.comenziCeruteAll[slot][x].GetComponent<SpriteRenderer> ().enabled = true;
			for (int i = 0; i < r.Length; i++) {
				r [i].enabled = true;
			}

		}
		if (VarManager.bolSound && sansa == 0) {
			_audioS.GetComponent<PlaySounds> ().PlaySound (sunetAlesStart, false);
		}
		if (name == "clients_1Idle(Clone)" || name == "clients_2Idle(Clone)") {
			sansa = 1;
		} else {
			sansa = UnityEngine.Random.Range (0, 5);
		}
		ClientiManager.listTimer [slot].transform.GetComponent<Canvas> ().enabled = true;
		bolAjuns = true;
		// In the tutorial, stations 0 and 1 show the popup text only at tutorial level step 0 and
		// show the arrow otherwise; the other stations always show the popup text.
		if (bolTutorial){
			ClientiManager.bolShowArrow = true;
			ClientiManager.pasPrepFood++;
			if (VarManager.statieCurenta < 2) {
				if (ClientiManager.pasTutorialLevel == 0) {
					ClientiManager.ShowPopText ();
				} else {
					ClientiManager.ShowArrow ();
				}
			} else {
				ClientiManager.ShowPopText ();
			}
		}
		// This waiting text is removed and the next popup shown only once all three of slots 0 to
		// 2 are "full".
		if (VarManager.bolTutorialTornada) {
			int nrClientsFull = 0;

			for (int i = 0; i < 3; i++) {
				if (ClientiManager.stareSlot [i] == "full") {
					nrClientsFull ++;
				}
			}

			if (nrClientsFull == 3) {
				Destroy (VarManager.txtWaitTornada.gameObject);
				ClientiManager.ShowPopText ();
			}
		}
		if (bolTutorial && ClientiManager.pasTutorialLevel == 0) {
			Destroy (VarManager.txtWaitTornada.gameObject);
		}

		bolAnimIdle = true;
		timpAnimFrame2 = 0;
		// Picks the frame delay and total length of the idle animation for this customer type and
		// its current variant; timpAnimFrame2 is the hold on the last frame, used only by type 2
		// variant 0.
		switch (transform.name) {
		case "clients_1Idle(Clone)":
			nrClient = 0;
			nrAnimIdle = VarManager.tipAnimIdle[0];
			if (nrAnimIdle == 0) {
				timpAnimFrame = 0.15f;
				timpAnimAll = 4f;
			} else if (nrAnimIdle == 1) {
				timpAnimFrame = 0f;
				timpAnimAll = 2.5f;
			} else {
				timpAnimFrame = 0f;
				timpAnimAll = 3f;
			}
			break;
		case "clients_2Idle(Clone)":
			nrClient = 1;
			nrAnimIdle = VarManager.tipAnimIdle[1];
			if (nrAnimIdle == 0) {
				timpAnimFrame = 0.2f;
				timpAnimFrame2 = 1f;
				timpAnimAll = 4f;
			} else if (nrAnimIdle == 1) {
				timpAnimFrame = 0.15f;
				timpAnimAll = 3f;
			} else {
				timpAnimFrame = 0.1f;
				timpAnimAll = 2.5f;
			}
			break;
		case "clients_3Idle(Clone)":
			nrClient = 2;
			nrAnimIdle = VarManager.tipAnimIdle[2];
			if (nrAnimIdle == 0) {
				timpAnimFrame = 0.5f;
				timpAnimAll = 4f;
			} else if (nrAnimIdle == 1) {
				timpAnimFrame = 0.1f;
				timpAnimAll = 3f;
			} else {
				timpAnimFrame = 0.1f;
				timpAnimAll = 2.5f;
			}
			break;
		}
		directie = 1;
		firstAnim = true;
		nextFrame = false;
	}

	/// <summary>
	/// First half of a hop: moves one step toward the slot (directieClienti 0 moves left, anything
	/// else moves right) and 0.1 up, then chains AnimClientReturn.
	/// </summary>
	void AnimClient() {
		if (VarManager.bolLevel) {
			if (ClientiManager.directieClienti [slot] == 0) {
				vectorPosIn = new Vector3 (transform.position.x - vitezaMers, transform.position.y + 0.1f, 0);
			} else {
				vectorPosIn = new Vector3 (transform.position.x + vitezaMers, transform.position.y + 0.1f, 0);
			}
			_tweenPoz = Go.to (transform, 0.2f, new GoTweenConfig ().position (vectorPosIn, false));
			_tweenPoz.setOnCompleteHandler((c) => {
				AnimClientReturn ();

			});
		}
	}

	/// <summary>
	/// Second half of a hop: the same step again, but 0.1 down. When it ends, a customer within one
	/// step of the target snaps to it and arrives; otherwise another hop starts. Leaving the level
	/// destroys the running tween, which ends the chain.
	/// </summary>
	void AnimClientReturn() {
		if (VarManager.bolLevel) {
			if (ClientiManager.directieClienti [slot] == 0) {
				vectorPosIn = new Vector3 (transform.position.x - vitezaMers, transform.position.y - 0.1f, 0);
			} else {
				vectorPosIn = new Vector3 (transform.position.x + vitezaMers, transform.position.y - 0.1f, 0);
			}
			_tweenPoz = Go.to (transform, 0.2f, new GoTweenConfig ().position (vectorPosIn, false));
			_tweenPoz.setOnCompleteHandler((c) => {
				// Walking left from x 3 to 1 with a step of 0.3, the check runs at 2.4, 1.8 and
				// 1.2; 1.2 is within 1.3, so the customer snaps to 1.
				if (ClientiManager.directieClienti [slot] == 0) {
					if (transform.position.x <= vectorPos.x + vitezaMers) {
						transform.position = vectorPos;
						finalAnim ();
					} else {
						AnimClient ();
					}
				} else {
					if (transform.position.x >= vectorPos.x - vitezaMers) {
						transform.position = vectorPos;
						finalAnim ();
					} else {
						AnimClient ();
					}
				}
			});
		} else {
			_tweenPoz.destroy ();
		}
	}

	/// <summary>
	/// All per-frame logic is skipped unless both the level and ClientiManager report that they are
	/// running.
	/// </summary>
	void Update () {
		if (VarManager.bolLevel && ClientiManager.levelOn) {
			// The finishing sound plays with a chance of 1 in 3 for customer types 1 and 2 and 1
			// in 5 for the others; any exception thrown while playing is ignored.
			if (ClientiManager.stareSlot [slot] == "verificatGata" && bolSunetFinal) {
				bolSunetFinal = false;
				if (name == "clients_1Idle(Clone)" || name == "clients_2Idle(Clone)") {
					sansa = UnityEngine.Random.Range (0, 3);
				} else {
					sansa = UnityEngine.Random.Range (0, 5);
				}
				try {
					if (VarManager.bolSound && sansa == 0) {
						_audioS.GetComponent<PlaySounds> ().PlaySound (sunetAlesFinal, false);
					}
				} catch {
				}
			}

			// pleacaClient changes the slot state right away, so this branch fires on one frame
			// only.
			if (ClientiManager.stareSlot [slot] == "animPleaca") {
				bolPlecat = true;
				pleacaClient ();
			} else if (!bolTutorial && !bolPlecat && bolAjuns && ClientiManager.stareSlot[slot] == "full") {
				if (ClientiManager.servitClient [slot]) {
					timpAsteptare += procent;
				}
				timpAsteptare -= Time.deltaTime;
				// Below zero, with no food tween running, nothing happens here.
				if (timpAsteptare < 0 && !BurgerPlayVar.tweenFoodBol && !DonutsPlayVar.tweenFoodBol) {
					
				} else if (timpAsteptare <= timpStatie / 2 && timpAsteptare > (timpStatie / 2) - 1) {
					transform.GetChild (1).GetComponent<SpriteRenderer> ().sprite = neutralFace;
				} else if (timpAsteptare < timpStatie / 4) {
					bolAnimIdle = false;
					handIdle.GetComponent<SpriteRenderer> ().sprite = bodyIn;
					transform.GetChild (1).GetComponent<SpriteRenderer> ().sprite = sadFace;
					if (!nextFrame && startAnim) {
						nextFrame = true;
						// Cycles the variant 0, 1, 2, 0; it is shared by all customers of this
						// type, so the next one to arrive plays the next variant.
						if (VarManager.tipAnimIdle [nrClient] < 2) {
							VarManager.tipAnimIdle [nrClient] += 1;
						} else {
							VarManager.tipAnimIdle [nrClient] = 0;
						}
					}
				}
			}

			// The first branch waits out the random start delay; after that, timpAnimAll limits
			// the whole animation while timpAnimIdle times each frame.
			if (bolAnimIdle && ClientiManager.stareSlot[slot] != "verificatGata") {
				if (firstAnim) {
					timpAnimIdle -= Time.deltaTime;
					if (timpAnimIdle < 0) {
						firstAnim = false;
						timpAnimAll -= Time.deltaTime;
						startAnim = true;
						AnimIdleClient ();
					}
				} else {
					timpAnimAll -= Time.deltaTime;
					if (timpAnimAll > 0) {
						timpAnimIdle -= Time.deltaTime;
						if (timpAnimIdle < 0) {
							AnimIdleClient ();
						}
					} else {
						// When the total time runs out, the body resets and the variant advances
						// once.
						bolAnimIdle = false;
						handIdle.GetComponent<SpriteRenderer> ().sprite = bodyIn;
						if (!nextFrame) {
							nextFrame = true;
							if (VarManager.tipAnimIdle[nrClient] < 2) {
								VarManager.tipAnimIdle [nrClient] += 1;
							} else {
								VarManager.tipAnimIdle [nrClient] = 0;
							}
						}
					}
				}
			} else if (ClientiManager.stareSlot[slot] == "verificatGata"){
				bolAnimIdle = false;
				transform.GetChild (1).GetComponent<SpriteRenderer> ().sprite = happyFace;
				handIdle.GetComponent<SpriteRenderer> ().sprite = bodyOut;
				if (!nextFrame && startAnim) {
					nextFrame = true;
					if (VarManager.tipAnimIdle [nrClient] < 2) {
						VarManager.tipAnimIdle [nrClient] += 1;
					} else {
						VarManager.tipAnimIdle [nrClient] = 0;
					}
				}
			}
		}

	}

	/// <summary>
	/// Shows one idle frame and sets the delay to the next, by customer type and variant. Ping-pong
	/// variants on 3 frames show 0, 1, 2, hold, 2, 1, 0, hold, 1, 2 and so on; the other variants
	/// loop from frame 0.
	/// </summary>
	void AnimIdleClient() {

		switch (transform.name) {
		case "clients_1Idle(Clone)":
			if (VarManager.tipAnimIdle [nrClient] == 0) {
				if (directie == 1) {
					if (nrSpriteAnim < animIdle1.Length) {
						handIdle.GetComponent<SpriteRenderer> ().sprite = animIdle1 [nrSpriteAnim];
						timpAnimIdle = timpAnimFrame;
						nrSpriteAnim++;
					} else {
						directie = -1;
						timpAnimIdle = timpAnimFrame;
					}
				} else {
					if (nrSpriteAnim > 0) {
						nrSpriteAnim--;
						handIdle.GetComponent<SpriteRenderer> ().sprite = animIdle1 [nrSpriteAnim];
						timpAnimIdle = timpAnimFrame;
					} else {
						nrSpriteAnim++;
						directie = 1;
						timpAnimIdle = timpAnimFrame;
					}
				}
			} else if (VarManager.tipAnimIdle [nrClient] == 1) {
				handIdle.GetComponent<SpriteRenderer> ().sprite = animIdle2 [nrSpriteAnim];
			} else {
				handIdle.GetComponent<SpriteRenderer> ().sprite = animIdle3 [nrSpriteAnim];
			}
			break;
		case "clients_2Idle(Clone)":
			if (VarManager.tipAnimIdle [nrClient] == 0) {
				// Type 2 variant 0 loops, holding the last frame for timpAnimFrame2 instead of
				// timpAnimFrame.
				if (nrSpriteAnim < animIdle1.Length) {
					handIdle.GetComponent<SpriteRenderer> ().sprite = animIdle1 [nrSpriteAnim];
					if (nrSpriteAnim == animIdle1.Length - 1) {
						timpAnimIdle = timpAnimFrame2;
					} else {
						timpAnimIdle = timpAnimFrame;
					}
					nrSpriteAnim++;
				} else {
					nrSpriteAnim = 0;
					timpAnimIdle = timpAnimFrame;
				}
			} else if (VarManager.tipAnimIdle [nrClient] == 1) {
				if (directie == 1) {
					if (nrSpriteAnim < animIdle2.Length) {
						handIdle.GetComponent<SpriteRenderer> ().sprite = animIdle2 [nrSpriteAnim];
						timpAnimIdle = timpAnimFrame;
						nrSpriteAnim++;
					} else {
						directie = -1;
						timpAnimIdle = timpAnimFrame;
					}
				} else {
					if (nrSpriteAnim > 0) {
						nrSpriteAnim--;
						handIdle.GetComponent<SpriteRenderer> ().sprite = animIdle2 [nrSpriteAnim];
						timpAnimIdle = timpAnimFrame;
					} else {
						nrSpriteAnim++;
						directie = 1;
						timpAnimIdle = timpAnimFrame;
					}
				}
			} else {
				if (nrSpriteAnim < animIdle3.Length) {
					handIdle.GetComponent<SpriteRenderer> ().sprite = animIdle3 [nrSpriteAnim];
					timpAnimIdle = timpAnimFrame;
					nrSpriteAnim++;
				} else {
					nrSpriteAnim = 0;
					timpAnimIdle = timpAnimFrame;
				}
			}
			break;
		case "clients_3Idle(Clone)":
			if (VarManager.tipAnimIdle [nrClient] == 0) {
				if (nrSpriteAnim < animIdle1.Length) {
					handIdle.GetComponent<SpriteRenderer> ().sprite = animIdle1 [nrSpriteAnim];
					timpAnimIdle = timpAnimFrame;
					nrSpriteAnim++;
				} else {
					sansa = UnityEngine.Random.Range (0, 5);
					if (VarManager.bolSound && sansa == 0) {
						_audioS.GetComponent<PlaySounds> ().PlaySound (sunetAlesJoc, false);
					}
					nrSpriteAnim = 0;
					timpAnimIdle = timpAnimFrame;
				}
			} else if (VarManager.tipAnimIdle [nrClient] == 1) {
				if (directie == 1) {
					if (nrSpriteAnim < animIdle2.Length) {
						handIdle.GetComponent<SpriteRenderer> ().sprite = animIdle2 [nrSpriteAnim];
						timpAnimIdle = timpAnimFrame;
						nrSpriteAnim++;
					} else {
						directie = -1;
						timpAnimIdle = timpAnimFrame;
					}
				} else {
					if (nrSpriteAnim > 0) {
						nrSpriteAnim--;
						handIdle.GetComponent<SpriteRenderer> ().sprite = animIdle2 [nrSpriteAnim];
						timpAnimIdle = timpAnimFrame;
					} else {
						nrSpriteAnim++;
						directie = 1;
						timpAnimIdle = timpAnimFrame;
					}
				}
			} else {
				if (directie == 1) {
					if (nrSpriteAnim < animIdle3.Length) {
						handIdle.GetComponent<SpriteRenderer> ().sprite = animIdle3 [nrSpriteAnim];
						timpAnimIdle = timpAnimFrame;
						nrSpriteAnim++;
					} else {
						directie = -1;
						timpAnimIdle = timpAnimFrame;
					}
				} else {
					if (nrSpriteAnim > 0) {
						nrSpriteAnim--;
						handIdle.GetComponent<SpriteRenderer> ().sprite = animIdle3 [nrSpriteAnim];
						timpAnimIdle = timpAnimFrame;
					} else {
						nrSpriteAnim++;
						directie = 1;
						timpAnimIdle = timpAnimFrame;
					}
				}
			}
			break;
		}
	}


	/// <summary>
	/// Starts the exit. Moving the state from "animPleaca" to "pleaca" stops Update from calling
	/// this again.
	/// </summary>
	void pleacaClient() {
		if (VarManager.bolLevel) {
			if (ClientiManager.stareSlot [slot] == "animPleaca") {
				bolAnimIdle = false;
				ClientiManager.stareSlot [slot] = "pleaca";
				reteteGata = 0;
				// Order entries set to "null" count as finished; if any entry is not "null", the
				// customer leaves unserved.
				for(int i = 0; i < ClientiManager.elementeCerute[slot]; i++)
				{
					if(ClientiManager.numeComenzi [slot] [i] == "null"){
						reteteGata++;
					}
				}
				if (reteteGata < ClientiManager.elementeCerute[slot]) {
					// An unserved exit plays sound 1, stops the timer tween and removes this slot
					// from the arrival order and, at the same position, from tipClienti.
					if (VarManager.bolSound) {
						ClientiManager._audioS.GetComponent<PlaySounds> ().PlaySound (1, false);
					}
					if (ClientiManager.listTweenTimer [slot] != null) {
						ClientiManager.listTweenTimer [slot].destroy ();
					}
					index = ClientiManager.ordineAparitie.IndexOf (slot);
					ClientiManager.ordineAparitie.RemoveAt (index);
					ClientiManager.tipClienti.RemoveAt (index);
				} else {
					bolAnimIdle = false;
					transform.GetChild (1).GetComponent<SpriteRenderer> ().sprite = happyFace;
					handIdle.GetComponent<SpriteRenderer> ().sprite = bodyOut;
					if (!nextFrame && startAnim) {
						nextFrame = true;
						if (VarManager.tipAnimIdle [nrClient] < 2) {
							VarManager.tipAnimIdle [nrClient]++;
						} else {
							VarManager.tipAnimIdle [nrClient] = 0;
						}
					}
				}
				transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
				ClientiManager.nrComenzi [slot] = 0;
				// Destroys each order item still pending and marks it "null", so the slot's order
				// arrays are empty for the next customer.
				for (int i = 0; i < ClientiManager.elementeCerute [slot]; i++) {
					if (ClientiManager.numeComenzi [slot] [i] != "null") {
						ClientiManager.numeComenzi [slot] [i] = "null";
						Destroy (ClientiManager.comenziCeruteAll [slot] [i].gameObject);
					}
				}
				ClientiManager.elementeCerute [slot] = 0;
				vectorPos = new Vector3 (-6, transform.position.y, 0);
				AnimClientBack ();
			}
		}
	}



	/// <summary>
	/// Same hop as the walk in, moving the same way along directieClienti, and ends at x = -6 or x
	/// = 6 depending on direction.
	/// </summary>
	void AnimClientBack() {
		if (VarManager.bolLevel) {
			if (ClientiManager.directieClienti [slot] == 0) {
				vectorPosIn = new Vector3 (transform.position.x - vitezaMers, transform.position.y + 0.1f, 0);
			} else {
				vectorPosIn = new Vector3 (transform.position.x + vitezaMers, transform.position.y + 0.1f, 0);
			}
			_tweenPoz = Go.to (transform, 0.2f, new GoTweenConfig ().position (vectorPosIn, false));
			_tweenPoz.setOnCompleteHandler((c) => {
				AnimClientBackReturn ();
			});
		} else {
			_tweenPoz.destroy ();
		}
	}

	/// <summary>
	/// Keeps hopping until the customer passes x = -6 when moving left or x = 6 when moving right;
	/// leaving the level destroys the tween.
	/// </summary>
	void AnimClientBackReturn() {
		if (VarManager.bolLevel) {
			if (ClientiManager.directieClienti [slot] == 0) {
				vectorPosIn = new Vector3 (transform.position.x - vitezaMers, transform.position.y - 0.1f, 0);
			} else {
				vectorPosIn = new Vector3 (transform.position.x + vitezaMers, transform.position.y - 0.1f, 0);
			}
			_tweenPoz = Go.to (transform, 0.2f, new GoTweenConfig ().position (vectorPosIn, false));
			_tweenPoz.setOnCompleteHandler((c) => {
				if (ClientiManager.directieClienti [slot] == 0) {
					if (transform.position.x <= -6f) {
						finalAnimBack ();
					} else {
						AnimClientBack ();
					}
				} else {
					if (transform.position.x >= 6f) {
						finalAnimBack ();
					} else {
						AnimClientBack ();
					}
				}
			});
		} else {
			_tweenPoz.destroy ();
		}
	}

	/// <summary>
	/// Puts this customer type (0, 1 or 2, taken from the object's name) back in
	/// ordineClientiScena, removes its entry from ordineAparitieClienti, frees the slot and
	/// destroys the object.
	/// </summary>
	void finalAnimBack() {
		if (VarManager.bolLevel) {
			switch (ClientiManager.listClienti [slot].gameObject.name) {
			case "clients_1Idle(Clone)":
				ClientiManager.ordineClientiScena.Add (0);
				break;
			case "clients_2Idle(Clone)":
				ClientiManager.ordineClientiScena.Add (1);
				break;
			case "clients_3Idle(Clone)":
				ClientiManager.ordineClientiScena.Add (2);
				break;
			}

			ClientiManager.ordineAparitieClienti.RemoveAt (index);
			ClientiManager.stareSlot [slot] = "empty";
			// Unity carries out Destroy at the end of the frame, so the tutorial check below still
			// runs.
			Destroy (gameObject);
			ClientiManager.VerificaTutorial ();
		}
	}
		
}
