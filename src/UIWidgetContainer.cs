/*
 * Empty component that only adds an entry to the NGUI Interaction component menu.
 */
using UnityEngine;
[AddComponentMenu("NGUI/Interaction/Widget Container")]
public class UIWidgetContainer : MonoBehaviour
{
}
