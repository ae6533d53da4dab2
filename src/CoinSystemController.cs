using UnityEngine;
using System;

/// <summary>
/// Ring pool of coin objects taken from this object's children; the oldest coin is reused once
/// every child has been handed out.
/// </summary>
public class CoinSystemController : MonoBehaviour {
	public static CoinSystemController instance;

	public CoinController[] Coins;

	int current;

	// Use this for initialization
	void Awake () {
		instance = this;
	}

	void Start(){
		// The pool size is fixed at Start from the child count, so coins added later are never
		// used.
		Coins = new CoinController[transform.childCount];
		for (int i = 0; i < Coins.Length; i++) {
			Coins [i] = transform.GetChild (i).GetComponent<CoinController> ();
		}
	}

	public void InstantiateCoin(double value, Vector3 pos){
		// The next slot is overwritten even if that coin is still active, so more than
		// Coins.Length drops at once recycle live coins.
		Coins [current].value = value;
		Coins [current].pos = pos;
		Coins [current].gameObject.SetActive (true);
		current++;
		if (current == Coins.Length) {
			current = 0;
		}
	}

	public void DisableAllCoins(){
		// Hides the idle-gold button as well as the coins.
		GoldSystemController.instance.idlegoldbutton.SetActive (false);
		foreach (CoinController coin in Coins) {
			coin.value = 0;
			coin.gameObject.SetActive (false);
		}
	}
	public void InstantiateCoin(double value){
		Coins [current].value = value;
		Coins [current].gameObject.SetActive (true);
		current++;
		if (current == Coins.Length) {
			current = 0;
		}
	}

	/// <summary>
	/// Splits gold into several coin drops at pos. Values below 1 are raised to 1, and split == 1
	/// gives a single coin with the whole amount.
	/// </summary>
	public void SplitInCoins(double gold, Vector3 pos, double split = 5){
		if (gold < 1) {
			gold = 1;
		}
		if (split == 1) {
			InstantiateCoin (gold, pos);
			return;
		}
		// Above 6, split is the piece count. For example, 100 with split 10 gives ten coins of 10.
		// Pieces are whole coins of at least 1, so less gold than split gives fewer coins.
		if (split > 6) {
			double piece = Math.Max (1, Math.Floor (gold / split));
			// Whole pieces are taken off, so what is left under a piece is paid by the leftover
			// check below.
			while (gold >= piece) {
				InstantiateCoin(Math.Floor(piece), pos);
				gold -= piece;
			}
			if (gold >= 1) {
				InstantiateCoin (Math.Floor(gold), pos);
			}
		} else {
			if (gold == 1) {
				InstantiateCoin (1, pos);
			} else if (gold < 5) {
				// Below 5, one coin of 1 per unit; a fractional gold such as 3.5 rounds up to four
				// coins.
				for (int i = 0; i < gold; i++) {
					InstantiateCoin (1, pos);
				}
			} else if (gold < 10) {
				while (gold > 2) {
					InstantiateCoin (2, pos);
					gold -= 2;
				}
				// The leftover is paid too. For example, 7 gives coins of 2, 2, 2 and 1.
				if (gold >= 1) {
					InstantiateCoin (Math.Floor(gold), pos);
				}
			} else if (gold <= 50) {
				while (gold > 10) {
					InstantiateCoin (10, pos);
					gold -= 10;
				}
				if (gold >= 1) {
					InstantiateCoin (Math.Floor(gold), pos);
				}
			} else if (gold <= 100) {
				while (gold > 20) {
					InstantiateCoin (20, pos);
					gold -= 20;
				}
				if (gold >= 1) {
					InstantiateCoin (Math.Floor(gold), pos);
				}
			} else if (gold <= 500) {
				while (gold > 100) {
					InstantiateCoin (100, pos);
					gold -= 100;
				}
				if (gold >= 1) {
					InstantiateCoin (Math.Floor(gold), pos);
				}
			} else if (gold <= 1000) {
				while (gold > 150) {
					InstantiateCoin (150, pos);
					gold -= 150;
				}
				if (gold >= 1) {
					InstantiateCoin (Math.Floor(gold), pos);
				}
			} else if (gold > 1000) {
				double piece = Math.Floor (gold / split);
				while (gold >= piece) {
					InstantiateCoin(Math.Floor(piece), pos);
					gold -= piece;
				}
				if (gold >= 1) {
					InstantiateCoin (Math.Floor(gold), pos);
				}
			}

		}
	}

	/// <summary>
	/// Same split rules as the overload that takes pos, but the coins keep whatever position they
	/// already had.
	/// </summary>
	public void SplitInCoins(double gold,double split = 5){
		if (gold < 1) {
			gold = 1;
		}
		if (split == 1) {
			InstantiateCoin (gold);
			return;
		}
		if (split > 6) {
			double piece = Math.Max (1, Math.Floor (gold / split));
			while (gold >= piece) {
				InstantiateCoin(Math.Floor(piece));
				gold -= piece;
			}
			if (gold >= 1) {
				gold = Math.Floor (gold);
				InstantiateCoin (Math.Floor(gold));
			}
		} else {
			

				if (gold == 1) {
					InstantiateCoin (1);
				} else if (gold < 5) {
					for (int i = 0; i < gold; i++) {
						InstantiateCoin (1);
					}
				} else if (gold < 10) {
					while (gold > 2) {
						InstantiateCoin (2);
						gold -= 2;
					}
					if (gold >= 1) {
						InstantiateCoin (Math.Floor(gold));
					}
				} else if (gold <= 50) {
					while (gold > 10) {
						InstantiateCoin (10);
						gold -= 10;
					}
					if (gold >= 1) {
						InstantiateCoin (Math.Floor(gold));
					}
				} else if (gold <= 100) {
					while (gold > 20) {
						InstantiateCoin (20);
						gold -= 20;
					}
					if (gold >= 1) {
						InstantiateCoin (Math.Floor(gold));
					}
				} else if (gold <= 500) {
					while (gold > 100) {
						InstantiateCoin (100);
						gold -= 100;
					}
					if (gold >= 1) {
						InstantiateCoin (Math.Floor(gold));
					}
				} else if (gold <= 1000) {
					while (gold > 150) {
						InstantiateCoin (150);
						gold -= 150;
					}
					if (gold >= 1) {
						InstantiateCoin (Math.Floor(gold));
					}
				} else if (gold > 1000) {
					double piece = Math.Floor (gold / split);
					while (gold >= piece) {
						InstantiateCoin(Math.Floor(piece));
						gold -= piece;
					}
					if (gold >= 1) {
						InstantiateCoin (Math.Floor(gold));
					}
				
			}
		}
	}
}
