/// <summary>
/// One bonus a skin piece or a full set gives: its type, as SkinBonusController reads it, and its amount.
/// </summary>
[System.Serializable]
public class SkinBonus {
	public string type;
	public float amount;

	public SkinBonus(string type, float amount){
		this.type = type;
		this.amount = amount;
	}
}
