using System.Xml.Serialization;

/// <summary>
/// One NPC of a level file: its id and the prefab under Resources/NPC it spawns from.
/// </summary>
public class NpcMeta
{
    [XmlAttribute]
    public int id;
    [XmlAttribute]
    public string prefab;
}
