/*
 * One table row; sprite stays null, and images are loaded by spriteName.
 */
using System;
using UnityEngine;

[Serializable]
public struct Record
{
    public Sprite sprite;
    public string spriteName;
    public string groupName;
    public string caption;
    public string caption2;
}
