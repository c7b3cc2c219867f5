/*
 * Serializable data for one piece, keyed by id and displayed by Piece_item.
 */
using UnityEngine;

[System.Serializable]
public class PieceData {
    public int id;
    public int type;
    public int templateid;
    public string description;
}
