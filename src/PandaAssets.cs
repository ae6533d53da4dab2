using Soomla.Store;

/// <summary>
/// The game's store assets for SoomlaStore.Initialize.
/// </summary>
public class PandaAssets : IStoreAssets {
	public int GetVersion(){
		return 1;
	}
}
