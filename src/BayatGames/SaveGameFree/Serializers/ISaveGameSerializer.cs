using System;
using System.IO;
using System.Text;
namespace BayatGames.SaveGameFree.Serializers
{
	/// <summary>
	/// Turns an object into bytes on a stream and back. Deserialize must be given the same encoding
	/// that was used when writing.
	/// </summary>
	public interface ISaveGameSerializer
	{
		/// <summary>
		/// Serializes a value and saves it to a stream.
		/// </summary>
		/// <returns>The serialized value.</returns>
		/// <param name="obj">Object to be serialized.</param>
		/// <param name="stream">The Stream to be written.</param>
		/// <param name="encoding">Used encoding while writing.</param>
		void Serialize<T>(T obj, Stream stream, Encoding encoding);

		/// <summary>
		/// Deserializes a value from a stream.
		/// </summary>
		/// <returns>The deserialized value.</returns>
		/// <param name="stream">The Stream to read.</param>
		/// <param name="encoding">Used encoding while writing.</param>
		T Deserialize<T>(Stream stream, Encoding encoding);
	}
}
