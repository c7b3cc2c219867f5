/// <summary>
/// 关卡描述
/// </summary>
[System.Serializable]
public class LevelStar
{
    /// <summary>
    /// Public fields of a Serializable class, so Unity's serializer can fill them.
    /// </summary>
    public int ID;
    public int type;
    public int sontype;
}
