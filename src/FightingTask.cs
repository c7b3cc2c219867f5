using UnityEngine;

/// <summary>
/// Fight step of a level.
/// </summary>
public class FightingTask : BaseTask
{
}
