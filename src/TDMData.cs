/*
 * Serializable holder for an int and two objects, each created on construction.
 */
using System;

[Serializable]
public class TDMData
{
    public int planeatt;
    public ChallengeData challdata = new ChallengeData();
    public GameChaInfo gcinfo = new GameChaInfo();
}
