using UnityEngine;

/// <summary>
/// 关卡解锁条件
/// </summary>
[System.Serializable]
public class levellock {
    /// <summary>
    /// Number of stars the player must have earned before this level unlocks.
    /// </summary>
    public int maxstar;//解锁所需星数
    public int moneybuy;//购买解锁所需金币
}
