using System.Collections.Generic;

/// <summary>
/// The content of a level file (Resources/Levels/level{n}): its goal and the NPCs it spawns.
/// </summary>
public class LevelMeta
{
    public string levelGoalTitle;
    public string levelGoalInfo;
    public List<NpcMeta> npcs = new List<NpcMeta>();
}
