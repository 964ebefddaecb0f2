namespace BayatGames.SaveGameFree.Encoders
{
	/// <summary>
	/// SaveGame Encoder used to encode the data.
	/// </summary>
	public interface ISaveGameEncoder
	{
		/// <summary>
		/// Encodes the specified input using the provided password.
		/// </summary>
		/// <returns>The encoded value.</returns>
		/// <param name="input">Value to be encoded.</param>
		/// <param name="password">Password to be used while encoding.</param>
	    string Encode(string input, string password);
		
		/// <summary>
		/// Decodes the specified input using the provided password.
		/// </summary>
		/// <returns>The decoded value.</returns>
		/// <param name="input">Value to be decoded.</param>
		/// <param name="password">Password to be used while decoding.</param>
	    string Decode(string input, string password);
	}
}
