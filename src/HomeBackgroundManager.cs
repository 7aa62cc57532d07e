/*
 * In Awake, shows only the backgrounds whose object name equals ClientConfig.SoftWare.VERSION and
 * hides the rest; if no name matches, every background is hidden.
 */
using UnityEngine;
using AppConfig;
using Utilities.Custom;
using UnityEngine.Events;
using AssetBundles;

public class HomeBackgroundManager : MonoBehaviour {

    [SerializeField]
    private GameObject[] backgrounds;

    void Awake()
    {
        foreach(var item in backgrounds)
        {
            if (item.name == ClientConfig.SoftWare.VERSION)
            {
                item.gameObject.SetActive(true);
            }
            else
            {
                item.gameObject.SetActive(false);
            }
        }
    }
}
