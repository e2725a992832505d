using UnityEngine;

/// <summary>
/// Holds a level's items in the order StealAXE assigns them, from level index 3 on.
/// </summary>
public class MissionBrief : MonoBehaviour
{
    public Item[] itemspermission;
}
