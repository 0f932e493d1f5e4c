// Scene 0's level: the first segments placed at the start, the pools of segments, platforms, ruins,
// enemy waves and sunlight beams, the turn segments and the props in the layouts.
using UnityEngine;

public static partial class Scene0
{
    static void Level()
    {
    }
}
