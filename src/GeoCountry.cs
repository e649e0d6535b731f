using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Tells the player's country from the device's region setting each time it is enabled.
/// </summary>
public class GeoCountry : MonoBehaviour
{
    // Two-letter region to use instead of the device's; empty uses the device's.
    [SerializeField]
    private string _regionCode = "";

    // The EU and EEA countries and the United Kingdom.
    private static readonly string[] _gdprCountries =
    {
        "AT", "BE", "BG", "HR", "CY", "CZ", "DK", "EE", "FI", "FR", "DE", "GR", "HU", "IE", "IT",
        "LV", "LT", "LU", "MT", "NL", "PL", "PT", "RO", "SK", "SI", "ES", "SE", "IS", "LI", "NO", "GB"
    };

    public event Action OnCountryApproved;
    public event Action OnGDPRCountryDetected;
    public event Action OnFailedDetectCountry;

    private void OnEnable()
    {
        string code = string.IsNullOrEmpty(_regionCode) ? RegionInfo.CurrentRegion.TwoLetterISORegionName : _regionCode;
        // "IV" is the invariant culture's region: the device has no region set.
        if (string.IsNullOrEmpty(code) || code == "IV")
        {
            if (OnFailedDetectCountry != null)
                OnFailedDetectCountry();
        }
        else if (Array.IndexOf(_gdprCountries, code.ToUpperInvariant()) >= 0)
        {
            if (OnGDPRCountryDetected != null)
                OnGDPRCountryDetected();
        }
        else if (OnCountryApproved != null)
        {
            OnCountryApproved();
        }
    }
}
