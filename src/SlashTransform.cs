/*
 * Position, rotation and scale values that Unity can serialize as a field.
 */
using UnityEngine;

[System.Serializable]
public class SlashTransform
{
    public Vector3 position;
    public Vector3 rotation;
    public Vector3 scale;
}
