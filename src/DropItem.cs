/*
 * Serializable pair of a dropid and its gailv value.
 */
using UnityEngine;

[System.Serializable]
public class DropItem  {
	public int dropid;
	public int gailv;
}
