using UnityEngine;

/// <summary>The interstitial slot of mePluginManager; meVideoAdcontroller shows the ads.</summary>
public class meAdsController : MonoBehaviour
{
}
