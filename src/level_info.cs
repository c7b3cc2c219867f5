using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 关卡的信息文件
/// </summary>
[System.Serializable]
public class level_info {
    public int success_exp = 0;//过关后的经验值
    public int success_gold = 0;//过关后的金币
    public int energy = 0;//过关消耗的能量槽
    /// <summary>
    /// Each entry is a star id; the list starts empty, the 3 is only the initial capacity.
    /// </summary>
    public List<int> starid = new List<int>(3);//三颗星对应的编号 0为最高级 3为最低级
    public List<DropItem> dropitem = new List<DropItem>(2);//可掉落的
    public int levelflag = 0;
}
