using UnityEngine;

/// <summary>
/// The shop panel on "shopMenu". Mission hands it a Vungle ad that finished with no mission waiting,
/// and the watched ad pays one heart. A missing heart key counts as 5, as everywhere else.
/// </summary>
public class Shop : MonoBehaviour
{
    public void onAdFinishedEvent(AdFinishedEventArgs arg)
    {
        PlayerPrefs.SetInt("heart", PlayerPrefs.GetInt("heart", 5) + 1);
    }
}
