using UnityEngine;

/// <summary>
/// 新手引导 task of the first game.
/// </summary>
public class GuideTask : BaseTask
{
}
