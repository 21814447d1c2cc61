/*
 * Contract for reading a loaded custom native ad's template ID, asset names, and text or image
 * bytes by key, and for reporting clicks and impressions.
 */
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();
        byte[] GetImageByteArray(string key);
        List<String> GetAvailableAssetNames();
        string GetText(string key);
        void PerformClick(string assetName);
        void RecordImpression();
    }
}
