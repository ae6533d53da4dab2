// Stand-in for the Soomla store (Soomla.Store): a billing stand-in that keeps the game's store assets; nothing is ever bought.
using UnityEngine;

namespace Soomla.Store {
	public interface IStoreAssets {
		int GetVersion();
	}

	public static class SoomlaStore {
		public static IStoreAssets assets;

		static SoomlaStore() { Host.OnReset += () => assets = null; }

		public static void Initialize(IStoreAssets storeAssets) {
			assets = storeAssets;
			Debug.Log("Store initialised with assets version " + storeAssets.GetVersion());
		}
	}
}
