/*
 * Asset holding a name and a list of manage enum values.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptVal/Item")]
public class ScriptableValue : ScriptableObject
{
    public string name;
    public manage[] itemList;

    public enum manage
    {
        name, value
    }
}
