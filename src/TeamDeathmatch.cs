using UnityEngine;

/// <summary>
/// Team deathmatch challenge (id 7).
/// </summary>
public class TeamDeathmatch : BaseTask
{
}
