/*
 * Serializable record pairing an integer bonus type with its count.
 */
using UnityEngine;

[System.Serializable]
public class BonusData{
	public int type;
	public int num;
	public BonusData(){}
}
