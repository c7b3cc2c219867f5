using UnityEngine;

/// <summary>
/// Fly-to step of a level.
/// </summary>
public class FlyToTask : BaseTask
{
}
