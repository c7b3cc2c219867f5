/*
 * Serializable holder for a challenge's numeric settings and a drop item, editable in the Unity
 * inspector.
 */
using UnityEngine;

[System.Serializable]
public class ChallengeData
{
    public int openlevel;

    public int energy ;

    public int exp ;

    public int diamond ;

    public int money ;
    
    public int falseexp ;

    public int falsemoney ;

    public DropItem dropitem = new DropItem();

}
