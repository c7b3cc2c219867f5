/*
 * Serializable box entry: id, amount range and gailv draw weight.
 */
using UnityEngine;

[System.Serializable]
public class BoxData{
	public int id;
	public int minnum, maxnum, gailv;
	public BoxData(){}
}
