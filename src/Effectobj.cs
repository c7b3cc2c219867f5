using UnityEngine;

/// <summary>
/// A pooled effect.
/// </summary>
public class Effectobj : MonoBehaviour
{
	public void showeffect()
	{
	}
}
