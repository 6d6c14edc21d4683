/// <summary>
/// Uploads a named blob with its MIME type and raw bytes to server storage.
/// </summary>
public interface IServerStorageClient {
    void PutBlob( string fileName, string fileMimeType, byte[] fileData );
}
