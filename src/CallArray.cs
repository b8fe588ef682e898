/*
 * Serializable data holder pairing two float arrays, with no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class CallArray
{
    public float[] enemy_position;
    public float[] addcall_position;
}
