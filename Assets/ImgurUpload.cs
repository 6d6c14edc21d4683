using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Uploads an image file to an Imgur-style image endpoint with the client id as authorisation.
/// The endpoint is a setting with no default: UploadUrl, or else the IMGUR_UPLOAD_URL environment
/// variable. Without one, Upload only logs a warning.
/// </summary>
internal class ImgurUpload : IImgurUpload
{
    private const string UploadUrlVariable = "IMGUR_UPLOAD_URL";

    private readonly string _clientId;

    public ImgurUpload(string clientId)
    {
        _clientId = clientId;
        UploadUrl = Environment.GetEnvironmentVariable(UploadUrlVariable);
    }

    public string UploadUrl { get; set; }

    public void Upload(string imageLocation)
    {
        if (string.IsNullOrEmpty(UploadUrl))
        {
            Debug.LogWarning("ImgurUpload: no upload address set (" + UploadUrlVariable + "), " + imageLocation + " not uploaded");
            return;
        }

        Locator.UnityEvents.StartCoroutine(UploadRoutine(File.ReadAllBytes(imageLocation)));
    }

    private IEnumerator UploadRoutine(byte[] image)
    {
        var form = new WWWForm();
        form.AddField("image", Convert.ToBase64String(image));
        var headers = form.headers;
        headers["Authorization"] = "Client-ID " + _clientId;

        var upload = new WWW(UploadUrl, form.data, headers);
        yield return upload;

        if (string.IsNullOrEmpty(upload.error))
            Debug.Log("ImgurUpload: " + upload.text);
        else
            Debug.LogError("ImgurUpload: " + upload.error);
    }
}
