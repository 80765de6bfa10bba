/// <summary>
/// The rest of SavedData: the float preference ids its float StoreData/GetData overloads take.
/// </summary>
public partial class SavedData
{
	public enum FLOAT_PREF
	{
	}
}
