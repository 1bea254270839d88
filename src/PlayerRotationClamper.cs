/*
 * Serializable pair of public float fields holding a minimum and maximum value.
 */
using UnityEngine;

[System.Serializable]
public class PlayerRotationClamper
{
    public float _minValue;
    public float _maxValue;
}
