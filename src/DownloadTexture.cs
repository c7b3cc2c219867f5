/*
 * Downloads the image at url when the object starts, shows it on the attached UITexture at
 * pixel-perfect size, and destroys the downloaded texture along with the object.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UITexture))]
public class DownloadTexture : MonoBehaviour {
		private Texture2D mTex;
		public string url = "http://www.yourwebsite.com/logo.png";
		
		IEnumerator Start ()
		{
				
				WWW www = new WWW(url);
				yield return www;
				mTex = www.texture;
				
				if (mTex != null)
				{
						UITexture ut = GetComponent<UITexture>();
						ut.mainTexture = mTex;
						ut.MakePixelPerfect();
				}
				
				www.Dispose();
		}
		
		void OnDestroy()
		{
				if (mTex != null)
				{
						Destroy(mTex);
				}
		}
}
