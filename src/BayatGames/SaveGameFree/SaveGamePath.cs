/// <summary>
/// A set of options for the game save path.
/// </summary>
namespace BayatGames.SaveGameFree
{
	/// <summary>
	/// Chooses the Unity base folder that save files are written to.
	/// </summary>
	public enum SaveGamePath
	{
		PersistentDataPath,
		DataPath
	}
}
