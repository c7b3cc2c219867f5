/*
 * Initializes the ad and purchase SDKs, then loads the Menu scene; ShowLogo is a coroutine that
 * shows the logo for two seconds before loading it.
 */
using UnityEngine;
using System.Collections;

public class LogoUI : MonoBehaviour {
	public GameObject logo;

	// Use this for initialization
	void Start () {
        ADManager.Instance.InitSDK();
        PurchaseManager.Instance.InitSDK();

        Application.LoadLevel("Menu");
	}

    IEnumerator ShowLogo()
    {
        logo.SetActive(true);
        yield return new WaitForSeconds(2f);
        Application.LoadLevel("Menu");
    }
}
