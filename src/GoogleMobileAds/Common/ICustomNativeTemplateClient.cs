using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Assets are looked up by string key, and GetAvailableAssetNames lists the names. Missing keys
    /// return null, so callers check before use.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        // Gets the string identifying the ad's format.
        string GetTemplateId();

        // Gets the image resource for the key. The image is returned as byte array of the raw
        // image data. This way it can be passed across the JNI boundary. If the key does not exist,
        // it returns null.
        byte[] GetImageByteArray(string key);

        // Returns a list of available asset names.
        List<string> GetAvailableAssetNames();

        // Gets the value corresponding to the key. If an asset is an image, gets the first URI of
        // the corresponding image. If the key does not exist, returns null.
        string GetText(string key);

        // Performs the click action corresponding to the asset with assetName.
        void PerformClick(string assetName);

        // Records an impression.
        void RecordImpression();
    }
}
