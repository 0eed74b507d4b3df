/*
 * Categories of game resources: car and road visuals, UI images, buttons and materials.
 */
using UnityEngine;

public enum ResourceEnum
{
    UICar, Car, Road, UIRoad, ButtonRoad, MaterialRoad
}
