/// <summary>
/// Internal contract that uploads the image found at the given location string.
/// </summary>
internal interface IImgurUpload
{
    void Upload(string imageLocation);
}
