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
	/// Splits gld into several coin drops at pos. Values below 1 are raised to 1, and split == 1
	/// gives a single coin with the whole amount.
	/// </summary>
	public void SplitInCoins(double gld, Vector3 pos, double split = 5){
		if (gld < 1) {
			gld = 1;
		}
		if (split == 1) {
			InstantiateCoin (gld, pos);
			return;
		}
		// Above 6, split is the piece count. For example, 100 with split 10 gives ten coins of 10.
		// Pieces are whole coins of at least 1, so less gold than split gives fewer coins.
		if (split > 6) {
			double nmbr = Math.Max (1, Math.Floor (gld / split));
			// Whole pieces are taken off, so what is left under a piece is paid by the leftover
			// check below.
			while (gld >= nmbr) {
				InstantiateCoin(Math.Floor(nmbr), pos);
				gld -= nmbr;
			}
			if (gld >= 1) {
				InstantiateCoin (Math.Floor(gld), pos);
			}
		} else {
			if (gld == 1) {
				InstantiateCoin (1, pos);
			} else if (gld < 5) {
				// Below 5, one coin of 1 per unit; a fractional gld such as 3.5 rounds up to four
				// coins.
				for (int i = 0; i < gld; i++) {
					InstantiateCoin (1, pos);
				}
			} else if (gld < 10) {
				while (gld > 2) {
					InstantiateCoin (2, pos);
					gld -= 2;
				}
				// The leftover is paid too. For example, 7 gives coins of 2, 2, 2 and 1.
				if (gld >= 1) {
					InstantiateCoin (Math.Floor(gld), pos);
				}
			} else if (gld <= 50) {
				while (gld > 10) {
					InstantiateCoin (10, pos);
					gld -= 10;
				}
				if (gld >= 1) {
					InstantiateCoin (Math.Floor(gld), pos);
				}
			} else if (gld <= 100) {
				while (gld > 20) {
					InstantiateCoin (20, pos);
					gld -= 20;
				}
				if (gld >= 1) {
					InstantiateCoin (Math.Floor(gld), pos);
				}
			} else if (gld <= 500) {
				while (gld > 100) {
					InstantiateCoin (100, pos);
					gld -= 100;
				}
				if (gld >= 1) {
					InstantiateCoin (Math.Floor(gld), pos);
				}
			} else if (gld <= 1000) {
				while (gld > 150) {
					InstantiateCoin (150, pos);
					gld -= 150;
				}
				if (gld >= 1) {
					InstantiateCoin (Math.Floor(gld), pos);
				}
			} else if (gld > 1000) {
				double nmbr = Math.Floor (gld / split);
				while (gld >= nmbr) {
					InstantiateCoin(Math.Floor(nmbr), pos);
					gld -= nmbr;
				}
				if (gld >= 1) {
					InstantiateCoin (Math.Floor(gld), pos);
				}
			}

		}
	}

	/// <summary>
	/// Same split rules as the overload that takes pos, but the coins keep whatever position they
	/// already had.
	/// </summary>
	public void SplitInCoins(double gld,double split = 5){
		if (gld < 1) {
			gld = 1;
		}
		if (split == 1) {
			InstantiateCoin (gld);
			return;
		}
		if (split > 6) {
			double nmbr = Math.Max (1, Math.Floor (gld / split));
			while (gld >= nmbr) {
				InstantiateCoin(Math.Floor(nmbr));
				gld -= nmbr;
			}
			if (gld >= 1) {
				gld = Math.Floor (gld);
				InstantiateCoin (Math.Floor(gld));
			}
		} else {
			

				if (gld == 1) {
					InstantiateCoin (1);
				} else if (gld < 5) {
					for (int i = 0; i < gld; i++) {
						InstantiateCoin (1);
					}
				} else if (gld < 10) {
					while (gld > 2) {
						InstantiateCoin (2);
						gld -= 2;
					}
					if (gld >= 1) {
						InstantiateCoin (Math.Floor(gld));
					}
				} else if (gld <= 50) {
					while (gld > 10) {
						InstantiateCoin (10);
						gld -= 10;
					}
					if (gld >= 1) {
						InstantiateCoin (Math.Floor(gld));
					}
				} else if (gld <= 100) {
					while (gld > 20) {
						InstantiateCoin (20);
						gld -= 20;
					}
					if (gld >= 1) {
						InstantiateCoin (Math.Floor(gld));
					}
				} else if (gld <= 500) {
					while (gld > 100) {
						InstantiateCoin (100);
						gld -= 100;
					}
					if (gld >= 1) {
						InstantiateCoin (Math.Floor(gld));
					}
				} else if (gld <= 1000) {
					while (gld > 150) {
						InstantiateCoin (150);
						gld -= 150;
					}
					if (gld >= 1) {
						InstantiateCoin (Math.Floor(gld));
					}
				} else if (gld > 1000) {
					double nmbr = Math.Floor (gld / split);
					while (gld >= nmbr) {
						InstantiateCoin(Math.Floor(nmbr));
						gld -= nmbr;
					}
					if (gld >= 1) {
						InstantiateCoin (Math.Floor(gld));
					}
				
			}
		}
	}
}
