/*
 * Serializable value type holding the data for one ad banner: links, an ID, a featured flag,
 * messages and button colors. It has no behavior of its own.
 */
using UnityEngine;

/// <summary>
/// Serializable so Unity can store these fields in assets and show them in the Inspector.
/// </summary>
[System.Serializable]
public struct AdBannerData
{
    #region Fields

    public string               BundleID;

    public string               Name;

    public string               MarketLink;

    public string               IconURL;

    public string               ImageURL;

    public int                  AdID;

    public bool                 IsFeatured;

	public string				InstallMessage;

	public Color				ButtonColor;

	public Color				ButtonTextColor;

	public string 				UpdateMessage;

    #endregion Fields
}
