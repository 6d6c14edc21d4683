/// <summary>
/// Declares one upload of a named blob along with its MIME type and byte contents.
/// </summary>
public interface IDatabaseClient {
	void SetBlobData (string fileName, string fileMimeType, byte[] fileData);
}
