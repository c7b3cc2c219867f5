using UnityEngine;

/// <summary>
/// Attach to a widget or a MonoBehaviour to change the level on click.
/// </summary>

[AddComponentMenu("NGUI/Examples/Load Level On Click")]
public class LoadLevelOnClick : MonoBehaviour
{
	public string levelName;

	void OnClick ()
	{
		// A null or empty name makes the click do nothing.
		if (!string.IsNullOrEmpty(levelName)) Application.LoadLevel(levelName);
	}
}
