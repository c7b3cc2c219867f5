/*
 * Serializable holder for two reward lists, boxone and boxtwo.
 */
using System.Collections.Generic;


[System.Serializable]
public class LevelBox
{
    public List<RewardItem> boxone = new List<RewardItem>(2);
    public List<RewardItem> boxtwo = new List<RewardItem>(3);
}
