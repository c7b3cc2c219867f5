/*
 * Awake scales the widget width by screenRatioWidth divided by 800.
 */
using UnityEngine;

public class AdapttoScreen : MonoBehaviour {
	public UIWidget m_uiwidget;
	// Use this for initialization
	void Awake () {
		m_uiwidget.width= (int)(m_uiwidget.width *  GlobalInf.screenRatioWidth/800f);
	}
}
